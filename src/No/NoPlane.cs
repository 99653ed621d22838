using UnityEngine;

/// <summary>
/// A flat grid mesh, built in code, whose vertices the caller moves into shape.
/// </summary>
public class NoPlane : MonoBehaviour {

	/// <summary>
	/// Which way each cell's diagonal runs: kLeftRight goes from the lower left to the upper right.
	/// </summary>
	public enum TriangleDir {
		kLeftRight
	}

	public int mColums;

	private Mesh mMesh;
	private MeshRenderer mMeshRenderer;

	public Mesh mesh {
		get {
			return mMesh;
		}
	}

	public MeshRenderer meshRenderer {
		get {
			return mMeshRenderer;
		}
	}

	/// <summary>
	/// The mesh's vertices, column by column with the rows inside a column (index column * rows +
	/// row). Set them back after changing them.
	/// </summary>
	public Vector3[] verts {
		get {
			return mMesh.vertices;
		}
		set {
			mMesh.vertices = value;
		}
	}

	/// <summary>
	/// Makes a new GameObject holding a grid of inColumns x inRows vertices, inSize apart, with two
	/// triangles a cell.
	/// </summary>
	public static NoPlane Create (string inName, int inColumns, int inRows, float inSize, TriangleDir inDir) {
		GameObject go = new GameObject(inName);
		MeshFilter meshFilter = go.AddComponent<MeshFilter>();
		NoPlane plane = go.AddComponent<NoPlane>();
		plane.mMeshRenderer = go.AddComponent<MeshRenderer>();
		plane.mColums = inColumns;

		Vector3[] vertices = new Vector3[inColumns * inRows];
		for (int column = 0; column < inColumns; column++) {
			for (int row = 0; row < inRows; row++) {
				vertices[column * inRows + row] = new Vector3(column * inSize, row * inSize, 0f);
			}
		}

		int cellCount = 0;
		if (inColumns > 1 && inRows > 1) {
			cellCount = (inColumns - 1) * (inRows - 1);
		}
		int[] triangles = new int[cellCount * 6];
		int index = 0;
		for (int column = 0; column < inColumns - 1; column++) {
			for (int row = 0; row < inRows - 1; row++) {
				int lowerLeft = column * inRows + row;
				int upperLeft = lowerLeft + 1;
				int lowerRight = lowerLeft + inRows;
				int upperRight = lowerRight + 1;

				switch (inDir) {

				case TriangleDir.kLeftRight:
					// Clockwise seen from the camera, so the faces point at it.
					triangles[index++] = lowerLeft;
					triangles[index++] = upperLeft;
					triangles[index++] = upperRight;
					triangles[index++] = lowerLeft;
					triangles[index++] = upperRight;
					triangles[index++] = lowerRight;
					break;

				}
			}
		}

		Mesh gridMesh = new Mesh();
		gridMesh.vertices = vertices;
		gridMesh.triangles = triangles;
		gridMesh.RecalculateBounds();
		meshFilter.mesh = gridMesh;
		plane.mMesh = gridMesh;

		return plane;
	}
}
