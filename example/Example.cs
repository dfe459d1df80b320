// the unity editor's part: builds the scene that the scripts expect and plays it from typed lines
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public static class Example {
	/// <summary>
	/// Found by name on each use, so it follows the controller that a reload rebuilds.
	/// </summary>
	static CellController cells => GameObject.Find("CellController").GetComponent<CellController>();

	public static void Main() {
		Load();
		string line;
		// Ends at the end of input or once a quit line sets Application.quit.
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Play(line);
			Console.WriteLine(Status());
		}
	}

	public static void Load() {
		// LoadScene clears every object and then calls build, so the builder has to be set first.
		SceneManager.build = Build;
		SceneManager.LoadScene("Main");
	}

	static void Build() {
		var camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>().orthographicSize = 100;
		camera.AddComponent<CameraController>();
		var ui = new GameObject("Canvas");
		ui.AddComponent<TextMeshProUGUI>();
		ui.AddComponent<GameManager>();
		var c = new GameObject("CellController").AddComponent<CellController>();
		c.populationSize = 100;
		c.cellDetectionRange = 5;
		var prefab = new GameObject("Cell");
		// Taking the template off the object list keeps the player loop, triggers and Status away
		// from it; only its copies take part.
		GameObject.all.Remove(prefab);
		prefab.AddComponent<Cell>();
		prefab.AddComponent<Renderer>();
		// Each cell's radius is the detection range, so two cells touch once their centres are
		// less than 10 apart.
		prefab.AddComponent<Collider2D>().radius = c.cellDetectionRange;
		c.cellPrefab = prefab.transform;
		(c.velocitySlider = ui.AddComponent<Slider>()).value = 10;
		(c.rotationSlider = ui.AddComponent<Slider>()).value = 3;
		(c.sensitivitySlider = ui.AddComponent<Slider>()).value = 1;
		c.currentVelocity = ui.AddComponent<Text>();
		c.currentRotation = ui.AddComponent<Text>();
		c.currentSensitivity = ui.AddComponent<Text>();
	}

	// applies one typed line, then plays a frame
	public static void Play(string line) {
		var words = line.Split(' ');
		// An unparsable last word leaves x at 0; for one-word commands the last word is the
		// command itself.
		float.TryParse(words[^1], out var x);
		var manager = GameObject.Find("Canvas").GetComponent<GameManager>();
		switch (words[0]) {
			// Plays x − 1 frames here because the frame below adds one, so frames 20 plays 20 in
			// all.
			case "frames": for (int i = 1; i < x; i++) PlayerLoop.Frame(); break;
			case "scroll": Input.mouseScrollDelta = new Vector2(0, x); break;
			case "velocity": cells.velocitySlider.value = x; break;
			case "rotation": cells.rotationSlider.value = x; break;
			case "sensitivity": cells.sensitivitySlider.value = x; break;
			case "pause": manager.PauseSim(); break;
			case "restart": manager.Restart(); break;
			case "quit": manager.QuitSim(); break;
		}
		PlayerLoop.Frame();
		// The scroll is cleared after its frame, so one scroll line acts for exactly one frame.
		Input.mouseScrollDelta = Vector2.zero;
	}

	public static string Status() {
		var status = $"{cells.PopSize.text} | {cells.currentVelocity.text} | {cells.currentRotation.text} | {cells.currentSensitivity.text} | Camera: {Camera.main.orthographicSize} | Time scale: {Time.timeScale}";
		foreach (var o in GameObject.all)
			if (o.GetComponent<Renderer>() is { material.color: var c }) status += $"\n{o.transform.position.x} {o.transform.position.y} {c.r} {c.g} {c.b}";
		return status;
	}
}
