/*
 * An asset holding the materials, meshes and width for drawing lines and points.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Burn/LineTheme")]
public class LineTheme : ScriptableObject {
	public Material lineMaterial;
	public Material pointMaterial;
	public Mesh circleMesh;
	public Mesh quad;
	public float lineWidth;
}
