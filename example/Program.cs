// Does the engine's part: builds the scene, runs its frames and reads commands.
using System;
using System.Globalization;
using UnityEngine;
using fenteLix.Unity.Util;

public static class Programa {
	/// <summary>
	/// Resets the engine's static scene and clock, then wires every object before Engine.Start, so
	/// each Start sees the texture, slider and clips; Microphone.file must be set first because
	/// MicControlC.Start opens the clip from it.
	/// </summary>
	public static conejo Escena (string wav) {
		Engine.Reset();
		Microphone.file=wav;
		GameObject objeto=new("conejo");
		objeto.AddComponent<Animation>().AddClip("idle");
		objeto.GetComponent<Animation>().AddClip("Scene");
		objeto.AddComponent<MicControlC>();
		conejo c=objeto.AddComponent<conejo>();
		c.Fondo=new GameObject("Fondo");
		c.Fondo.renderer.material.mainTexture=new Texture2D(1, 1);
		c.Vumetro=new UnityEngine.UI.Slider();
		new GameObject("publicidadadmob").AddComponent<Menu>();
		Engine.Start();
		return c;
	}

	static void Main (string[] args) {
		// Invariant culture makes float.TryParse accept "1.5" and the status line print dots,
		// whatever the machine's locale.
		CultureInfo.CurrentCulture=CultureInfo.InvariantCulture;
		conejo c=Escena(args[0]);
		Animation a=c.GetComponent<Animation>();
		Console.WriteLine($"logo {Logo.Texture.width}x{Logo.Texture.height}");
		for (string l; !Application.quitAsked && (l=Console.ReadLine())!=null; ) {
			if (l=="baila") c.GetComponent<MicControlC>().Baila(!MicControlC.Bailando);
			if (l=="fondo") c.FondoTransparente(true);
			if (l=="resetea") c.Resetea();
			if (l=="esc") {
				// Frame clears released after its Updates, so the press is seen in exactly this
				// one frame.
				Input.released=KeyCode.Escape;
				Engine.Frame();
			}
			// A number is seconds at 30 frames each: "1.5" runs 45 frames.
			if (float.TryParse(l, out float s))
				for (int i=0; i<Math.Round(s*30); i++) Engine.Frame();
			Console.WriteLine($"{Time.time:0.00}s {a.playing} x{a[a.playing].speed:0.00} vu {c.Vumetro.value:0.00} giro {c.transform.rotation.eulerAngles.y:0} webcam {c.Fondo.renderer.material.mainTexture is WebCamTexture}");
		}
	}
}
