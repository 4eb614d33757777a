/*
 * Checks the Sounds singleton after Boot: background music alternates between two mixer channels
 * with a crossfade, a new fade on a mixer replaces its running one, stage loads choose music and
 * ambience, and effects play on the first AudioSource. Levels are read through each mixer's
 * exposed "Volume" parameter, where -80 is the floor and 0 is full.
 */
using UnityEngine;
using UnityEngine.Audio;
using Xunit;

public class SoundTests : GameTest
{
    static float Volume(AudioMixerGroup group)
    {
        float v;
        group.audioMixer.GetFloat("Volume", out v);
        return v;
    }

    [Fact]
    public void MusicCrossfadesBetweenTheTwoChannels()
    {
        Boot();
        Sounds sounds = Sounds.Instance;
        Assert.Equal("BGMMainMenu", sounds.BGMCurrentlyPlayingName);
        // Boot leaves the menu music on channel 2, so the first switch moves to channel 1, and
        // each later switch flips the channel.
        Assert.Equal(2, sounds.BGMAudioInUse);
        sounds.PlayBGM(sounds.BGMCaves);
        Assert.Equal(1, sounds.BGMAudioInUse);
        Assert.Equal("BGMCaves", sounds.BGMCurrentlyPlayingName);
        Wait(2.5f);
        Assert.Equal(-80f, Volume(sounds.BGMAudioMixerChannel2));
        Assert.Equal(0f, Volume(sounds.BGMAudioMixerChannel1));

        sounds.PlayBGM(sounds.BGMBonusNeon);
        Assert.Equal(2, sounds.BGMAudioInUse);
        Wait(1);
        // One second into the 2.5 s window, channel 1 is expected to sit partway between the floor
        // and full.
        Assert.InRange(Volume(sounds.BGMAudioMixerChannel1), -79f, -1f);
        Wait(1.5f);
        Assert.Equal(-80f, Volume(sounds.BGMAudioMixerChannel1));

        // Playing the track that is already playing keeps channel 2 and puts it back at 0 instead
        // of swapping.
        sounds.BGMAudioMixerChannel2.audioMixer.SetFloat("Volume", -30);
        sounds.PlayBGM(sounds.BGMBonusNeon);
        Assert.Equal(2, sounds.BGMAudioInUse);
        Assert.Equal(0f, Volume(sounds.BGMAudioMixerChannel2));

        // Switching again half a second into a fade still has to settle with channel 2 full and
        // channel 1 at the floor.
        sounds.PlayBGM(sounds.BGMCaves);
        Wait(0.5f);
        sounds.PlayBGM(sounds.BGMBonusNeon);
        Wait(2.5f);
        Assert.Equal(0f, Volume(sounds.BGMAudioMixerChannel2));
        Assert.Equal(-80f, Volume(sounds.BGMAudioMixerChannel1));

        sounds.StopBGM();
        sounds.PlayBGM(sounds.BGMCaves);
        // After StopBGM, the next play is expected to leave the third AudioSource at full volume.
        Assert.Equal(1f, sounds.GetComponents<AudioSource>()[2].volume);
    }

    [Fact]
    public void AFadeReplacesTheRunningFadeOfItsMixer()
    {
        Boot();
        Sounds sounds = Sounds.Instance;
        sounds.FadeMixer(sounds.AmbienceAudioMixer, -80f, 1f);
        Wait(0.5f);
        // The second fade starts while the first is halfway; only one fade entry per mixer id may
        // remain, and it reaches 0.
        sounds.FadeMixer(sounds.AmbienceAudioMixer, 0f, 0.5f);
        Wait(1f);
        Assert.Equal(0f, Volume(sounds.AmbienceAudioMixer));
        Assert.Single(sounds.mixers, m => m.uid == sounds.AmbienceAudioMixer.GetInstanceID());
    }

    [Fact]
    public void StagesPickTheirMusicAndAmbience()
    {
        Boot();
        Save.unlockedLevels.Add("LUVQN");
        GameController.Instance.LoadLevel("LUVQN");
        Wait(8);
        Assert.Equal("BGMCaves", Sounds.Instance.BGMCurrentlyPlayingName);
        Assert.Equal(-80f, Volume(Sounds.Instance.AmbienceAudioMixer));

        GameController.Instance.LoadLevel("IOYEM");
        Wait(8);
        // The fourth AudioSource is read as the ambience source.
        AudioSource ambience = Sounds.Instance.GetComponents<AudioSource>()[3];
        Assert.Equal("AMBWaves", ambience.clip.name);
        Assert.True(ambience.isPlaying);
        Assert.Equal(-80f, Volume(Sounds.Instance.BGMAudioMixer));
    }

    [Fact]
    public void EffectsPlayOnTheEffectsSource()
    {
        Boot();
        Press("StageSelectButton");
        AudioSource effects = Sounds.Instance.GetComponents<AudioSource>()[0];
        Assert.Equal("SFXCameraSwoosh1", effects.lastOneShot.name);
        Assert.Equal(Sounds.Instance.SFXAudioMixer, effects.outputAudioMixerGroup);
    }
}
