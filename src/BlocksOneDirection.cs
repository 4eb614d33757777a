/*
 * Scrolls the material's detail albedo texture along V each frame at rate (0,1) times speed 0.5,
 * so half a unit per second.
 */
using UnityEngine;

public class BlocksOneDirection : MonoBehaviour {

	public Material	material;
	Vector2			uvAnimationRate = new Vector2( 0.0f, 1.0f );
	float 			speed = 0.5f;
	Vector2			uvOffset = Vector2.zero;
	string			textureName = "_DetailAlbedoMap";

	void LateUpdate() 
	{
		uvOffset += ( uvAnimationRate * Time.deltaTime * speed );
		material.SetTextureOffset( textureName, uvOffset );
	}
}
