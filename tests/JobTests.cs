/*
 * Feeds command lines through Example.Play and checks Example.Status or the cell transforms
 * directly. Step puts a cell at the origin facing up, plays one frame and returns how far it moved
 * along y.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// the engine's state is static, so all jobs are tested here, each on a fresh scene
public class JobTests {
	public JobTests() {
		// Load leaves the static time scale alone, so a pause left over from an earlier test would
		// freeze this one.
		Time.timeScale = 1;
		Example.Load();
	}

	static string Play(params string[] lines) {
		foreach (var line in lines) Example.Play(line);
		return Example.Status();
	}

	static Transform[] Cells() => GameObject.all.Where(o => o.name == "Cell").Select(o => o.transform).ToArray();

	static void Population(int size) => GameObject.Find("CellController").GetComponent<CellController>().populationSize = size;

	static float Step(Transform cell) {
		cell.position = Vector2.zero;
		cell.rotation.z = 0;
		Play("");
		return cell.position.y;
	}

	[Fact]
	public void SpawnsThePopulationAtWholeNumbers() {
		Assert.StartsWith("Population Size: 100 |", Play(""));
		Assert.Equal(100, Cells().Length);
		Assert.All(Cells(), c => Assert.True(c.position.x % 1 == 0 && c.position.y % 1 == 0 && c.rotation.z % 1 == 0 && c.position.x is >= -100 and < 100 && c.position.y is >= -100 and < 100 && c.rotation.z is >= 0 and < 360));
	}

	[Fact]
	public void CellsTakeSliderValuesAtTheirNextRefresh() {
		Assert.Contains("| Velocity: 5 | Rotation: 0 | Sensitivity: 0 |", Play("frames 20", "velocity 5", "rotation 0", "sensitivity 0"));
		var cell = Cells()[0];
		// Still 10 × 0.02 = 0.2 per frame until the cell refreshes; after 15 more frames it moves
		// 5 × 0.02 = 0.1.
		Assert.Equal(0.2, Step(cell), 3);
		Play("frames 15");
		Assert.Equal(0.1, Step(cell), 3);
	}

	[Fact]
	public void CellsMoveAlongTheirHeadingThenTurn() {
		Play("sensitivity 0", "frames 20");
		var cell = Cells()[0];
		Step(cell);
		Assert.Equal("0 0.2 3", $"{cell.position.x:0.###} {cell.position.y:0.###} {Math.Abs(cell.rotation.z)}");
	}

	[Fact]
	public void CellsWrapAtTheEdgesOfTheView() {
		Play("");
		var cell = Cells()[0];
		cell.position = new Vector2(200, -101);
		Play("");
		// x 200 passes the half width 100 × 1920 / 1080 ≈ 177.778 and comes back at its negative;
		// y −101 passes −100 and comes back at 100.
		Assert.Equal("-177.778 100", $"{cell.position.x:0.###} {cell.position.y}");
	}

	[Fact]
	public void CellsTurnByTheSideTheirNeighbourIsOn() {
		Population(2);
		Play("velocity 0", "rotation 0");
		var cells = Cells();
		cells[0].position = new Vector2(-2, 0);
		cells[1].position = new Vector2(2, 0);
		cells[0].rotation.z = cells[1].rotation.z = 0;
		Play("frames 20");
		Assert.True(cells[0].rotation.z > 0 && cells[1].rotation.z < 0);
	}

	[Fact]
	public void CellsColourByTheirNeighbourCount() {
		Population(28);
		Play("velocity 0");
		var cells = Cells();
		// groups with 2, 5, 6 and 11 neighbours
		for (int i = 0; i < 28; i++) cells[i].position = new Vector2(new[] { 3, 9, 16 }.Count(end => i >= end) * 30, 0);
		// Expected colours are green for 2 neighbours, blue for 5, red for 6 and yellow for 11.
		Assert.Equal(new[] { "0 0 0 1 0", "30 0 0 0 1", "60 0 1 0 0", "90 0 1 1 0" }, Play("frames 20").Split('\n').Skip(1).Distinct());
		cells[27].position = new Vector2(0, 90);
		// Moving one cell away leaves 10 neighbours at x 90, now red, and the lone cell green.
		Assert.EndsWith("90 0 1 0 0\n0 90 0 1 0", Play("frames 15"));
	}

	[Fact]
	public void TheWheelZoomsTheCamera() {
		// Size starts at 100 and each notch of the wheel changes it by 20.
		Assert.Contains("| Camera: 120 |", Play("scroll 1"));
		Assert.Contains("| Camera: 80 |", Play("scroll -1", "scroll -1"));
	}

	[Fact]
	public void PauseFreezesCellsButNotLabels() {
		var paused = Play("frames 20", "pause");
		Assert.Equal(paused.Replace("Velocity: 10", "Velocity: 4"), Play("velocity 4", "frames 30"));
		Play("pause");
		Assert.Equal(0.2, Step(Cells()[0]), 3);
	}

	[Fact]
	public void RestartSpawnsAFreshPopulationOnce() {
		Play("pause");
		var manager = GameObject.Find("Canvas").GetComponent<GameManager>();
		var old = Cells();
		Play("restart");
		Assert.Equal(1, Time.timeScale);
		var fresh = Cells();
		// All 100 cells are new, and a second Restart with no frame in between spawns none.
		Assert.Equal(100, fresh.Except(old).Count());
		manager.Restart();
		Assert.Equal(fresh, Cells());
	}

	[Fact]
	public void QuitQuitsTheApplication() {
		Play("quit");
		Assert.True(Application.quit);
	}
}
