/*
 * Checks that the ammo spawner scatters its pieces level with itself inside the radius, and that
 * the wall spawner builds staggered rows, rounding an odd height up to an even row count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnerTests : SceneTest {

	[Fact]
	public void AmmoSpawnerLaysNumToSpawnPiecesLevelWithItWithinRadius () {
		GameObject ammo = Make();
		ammo.AddComponent<Collider>();
		GameObject g = Make(1, 2, 3);
		AmmoSpawner spawner = g.AddComponent<AmmoSpawner>();
		spawner.ammoPrefab = ammo;
		spawner.radius = 4;
		spawner.numToSpawn = 6;
		g.SetActive(true);

		Collider[] pieces = Object.FindObjectsOfType<Collider>();
		Assert.Equal(6, pieces.Length);
		foreach (Collider piece in pieces) {
			Assert.Equal(2, piece.transform.position.y);
			Assert.InRange((piece.transform.position - g.transform.position).magnitude, 0, 4.001f);
		}
		// Guards against every piece landing on the spawner's own position.
		Assert.Contains(pieces, p => (p.transform.position - g.transform.position).magnitude > 1);
	}

	[Fact]
	public void WallSpawnerStaggersRowsAndRaisesAnOddHeightToEven () {
		GameObject brick = Make();
		brick.AddComponent<Collider>();
		GameObject g = Make(10, 0, 5);
		WallSpawner wall = g.AddComponent<WallSpawner>();
		wall.wallWidth = 5;
		wall.wallHeight = 3;
		wall.brickWidth = 2;
		wall.brickHeight = 1;
		wall.brickPrefab = brick;
		g.SetActive(true);
		Engine.Frame();

		// Height 3 becomes 4 rows at y 0 to 3; rows alternate 5 bricks from x 5 and 4 bricks
		// shifted by 1 to x 6, all at the spawner's z.
		var rows = Object.FindObjectsOfType<Collider>().GroupBy(c => c.transform.position.y).OrderBy(r => r.Key).ToList();
		Assert.Equal(new float[] { 0, 1, 2, 3 }, rows.Select(r => r.Key));
		Assert.Equal(new[] { 5, 4, 5, 4 }, rows.Select(r => r.Count()));
		Assert.Equal(new float[] { 5, 6, 5, 6 }, rows.Select(r => r.Min(c => c.transform.position.x)));
		Assert.All(rows.SelectMany(r => r), c => Assert.Equal(5, c.transform.position.z));
	}
}
