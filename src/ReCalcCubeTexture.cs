using UnityEngine;

/// <summary>
/// Hack for scaling cube textures.
/// </summary>
public class ReCalcCubeTexture : MonoBehaviour {
	
	private Vector3 currentScale = new Vector3 ();

	void Start () {
		currentScale = transform.localScale;
	}
	
	void  Update (){
		// Set random size on the cube for testing method.
		if(Input.GetKeyDown(KeyCode.P)){

			int rangeA = 1;
			int rangeB = 5;
			// Integer Random.Range excludes the upper bound, so each axis gets 1 to 4.
			Vector3 newScale = new Vector3 (Random.Range(rangeA, rangeB), Random.Range(rangeA, rangeB), Random.Range(rangeA, rangeB));

			// Set scale
			transform.localScale = newScale;
			reCalcCubeTexture();
		}
	}
	
	public void reCalcCubeTexture (){
		// If new scale is differant...
		if (currentScale != transform.localScale) {

			// Cache new scale
			currentScale = transform.localScale;


			// If the scale is one, return it back to the default mesh
			if (currentScale == Vector3.one){
				
				// Get default cube mesh from Primitive. This is the only why I know of to get this mesh.
				GameObject tmpCube = GameObject.CreatePrimitive(PrimitiveType.Cube);
				
				DestroyImmediate(GetComponent<MeshFilter>());
				// Replacing the filter leaves it holding the stock cube mesh rather than the
				// edited copy.
				gameObject.AddComponent<MeshFilter>();
				GetComponent<MeshFilter>().sharedMesh = tmpCube.GetComponent<MeshFilter>().sharedMesh;
				
				// Destroy junk
				DestroyImmediate(tmpCube);

				// The stock mesh maps the texture once per face, so no UV edits are needed.
				return;
			}

			// UVs equal the scale, so scale (3,2,1) repeats the texture 3 times across and 2 up on
			// the front face.
			float meshWidth = currentScale.x;
			float meshDepth = currentScale.z;
			float meshHeight = currentScale.y;

			// Take cube and clone into its own mesh...
			Mesh myClone = GetComponent<MeshFilter>().mesh;
			
			// Get mesh UVs
			Vector2[] meshUVs = myClone.uv;
			
			// Set up the new UVs..
			// Front face
			meshUVs [2] = new Vector2 (0.0f, meshHeight);
			// Indices up to 23 need a mesh with at least 24 UVs, four per face.
			meshUVs [3] = new Vector2 (meshWidth, meshHeight);
			
			meshUVs [0] = new Vector2 (0.0f, 0.0f);
			meshUVs [1] = new Vector2 (meshWidth, 0.0f);
			
			// Back face
			meshUVs [6] = new Vector2 (0.0f, meshHeight);
			meshUVs [7] = new Vector2 (meshWidth, meshHeight);
			
			meshUVs [10] = new Vector2 (0.0f, 0.0f);
			meshUVs [11] = new Vector2 (meshWidth, 0.0f);
			
			// Right face
			meshUVs [19] = new Vector2 (0.0f, meshHeight);
			// Side faces tile by depth across and height up.
			meshUVs [17] = new Vector2 (meshDepth, meshHeight);
			
			meshUVs [16] = new Vector2 (0.0f, 0.0f);
			meshUVs [18] = new Vector2 (meshDepth, 0.0f);
			
			// Left face
			meshUVs [23] = new Vector2 (0.0f, meshHeight);
			meshUVs [21] = new Vector2 (meshDepth, meshHeight);
			
			meshUVs [20] = new Vector2 (0.0f, 0.0f);
			meshUVs [22] = new Vector2 (meshDepth, 0.0f);
			
			// Top face
			meshUVs [4] = new Vector2 (0.0f, meshDepth);
			// Top and bottom tile by width across and depth up.
			meshUVs [5] = new Vector2 (meshWidth, meshDepth);
			
			meshUVs [8] = new Vector2 (0.0f, 0.0f);
			meshUVs [9] = new Vector2 (meshWidth, 0.0f);
			
			// Bottom face
			meshUVs [15] = new Vector2 (0.0f, meshDepth);
			meshUVs [13] = new Vector2 (meshWidth, meshDepth);
			
			meshUVs [12] = new Vector2 (0.0f, 0.0f);
			meshUVs [14] = new Vector2 (meshWidth, 0.0f);
			
			// Assign mesh UVs to clone
			myClone.uv = meshUVs;
			
			// Name the clone
			myClone.name = "Cube Instance";

			// Check wrapMode is correct, otherwise set it. 
			if(GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode !=TextureWrapMode.Repeat){
				// This changes the shared texture, so every object using it also repeats.
				GetComponent<Renderer>().sharedMaterial.mainTexture.wrapMode = TextureWrapMode.Repeat;
			}
		}
	}
}
