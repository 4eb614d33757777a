/*
 * XmlSerializer mapping for the levels file: a LevelsXD root holding StageXD elements, each with
 * optional directories and a list of LevelXD entries. Every attribute is read as a string,
 * including difficulty and free, so callers do any conversion themselves.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


[XmlRoot(ElementName="Thumbnail")]
public class Thumbnail {
	[XmlAttribute(AttributeName="dir")]
	public string Dir { get; set; }
}

[XmlRoot(ElementName="DirectoriesXD")]
public class DirectoriesXD {
	[XmlElement(ElementName="Thumbnail")]
	public Thumbnail Thumbnail { get; set; }
}

[XmlRoot(ElementName="LevelXD")]
public class LevelXD {
	[XmlAttribute(AttributeName="name")]
	public string Name { get; set; }
	[XmlAttribute(AttributeName="sceneName")]
	public string SceneName { get; set; }
	[XmlAttribute(AttributeName="difficulty")]
	public string Difficulty { get; set; }
    [XmlAttribute(AttributeName = "thumbnailName")]
    public string ThumbnailName { get; set; }
    [XmlAttribute(AttributeName="uid")]
	public string Uid { get; set; }
}

[XmlRoot(ElementName="StageXD")]
public class StageXD {
	[XmlElement(ElementName="DirectoriesXD")]
	public DirectoriesXD DirectoriesXD { get; set; }
	/// <summary>
	/// XmlElement on a list means LevelXD elements repeat directly inside StageXD with no wrapper
	/// element.
	/// </summary>
	[XmlElement(ElementName="LevelXD")]
	public List<LevelXD> LevelXD { get; set; }
	[XmlAttribute(AttributeName="name")]
	public string Name { get; set; }
	[XmlAttribute(AttributeName="thumbnailName")]
	public string ThumbnailName { get; set; }
	[XmlAttribute(AttributeName="free")]
	public string Free { get; set; }
	[XmlAttribute(AttributeName="uid")]
	public string Uid { get; set; }
	[XmlAttribute(AttributeName="androidStoreKey")]
	public string AndroidStoreKey { get; set; }
}

[XmlRoot(ElementName="LevelsXD")]
public class LevelsXD {
	/// <summary>
	/// StageXD elements repeat directly under the root; LevelData.LevelInfo numbers stages by their
	/// position in this list.
	/// </summary>
	[XmlElement(ElementName="StageXD")]
	public List<StageXD> StageXD { get; set; }
}
