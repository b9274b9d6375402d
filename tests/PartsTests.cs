/*
 * Tests two components on their own, with no scene flow. TerrainSurface reads texture weights from
 * a terrain's alphamap at a world position. HideGameObject sets the hide flags on its object.
 */
using Brarilia;
using UnityEngine;
using Xunit;

public class PartsTests : Play
{
	[Fact]
	public void TerrainSurfaceGivesTheTextureMixAtAWorldPosition()
	{
		Terrain terrain = new GameObject("Terrain").AddComponent<Terrain>();
		terrain.transform.position = new Vector3(100f, 0f, 100f);
		// The terrain covers x 100–140 and z 100–120, over an alphamap 2 rows (z) by 4 columns (x)
		// with 2 layers, indexed [z, x, layer].
		terrain.terrainData = new TerrainData { size = new Vector3(40f, 0f, 20f) };
		float[,,] splatmap = new float[2, 4, 2];
		splatmap[0, 0, 0] = 1f;
		splatmap[1, 3, 0] = 0.3f;
		splatmap[1, 3, 1] = 0.7f;
		terrain.terrainData.SetAlphamaps(0, 0, splatmap);
		// 35 m of 40 along x and 15 m of 20 along z are expected to land on cell [1, 3], where
		// layer 1 is heaviest (0.7), so 1 is the main texture.
		Vector3 position = new Vector3(135f, 0f, 115f);
		Assert.Equal(new[] { 0.3f, 0.7f }, TerrainSurface.GetTextureMix(position));
		Assert.Equal(1, TerrainSurface.GetMainTexture(position));
		// (101, 101) falls in cell [0, 0], where only layer 0 has weight.
		Assert.Equal(0, TerrainSurface.GetMainTexture(new Vector3(101f, 0f, 101f)));
	}

	[Fact]
	public void HideGameObjectHidesItsObjectFromHierarchyAndInspector()
	{
		GameObject hidden = new GameObject("Hidden");
		hidden.AddComponent<HideGameObject>();
		Assert.Equal(HideFlags.HideInHierarchy | HideFlags.HideInInspector | HideFlags.NotEditable, hidden.hideFlags);
	}
}
