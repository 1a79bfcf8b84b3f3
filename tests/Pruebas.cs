/*
 * Drives the real components through Programa.Escena with a synthesized microphone file and checks
 * animation, meter, rotation, webcam, ad and logo results after set numbers of 1/30 s frames.
 * Escena writes the WAV and sets the dance flag, and Segundos advances the clock. Static state
 * such as AdMob.shown, Time.deltaTime, WebCamTexture.devices and Logo's fields survives between
 * tests, so counts are read relative to a saved value and swapped values are put back.
 */
using System.IO;
using UnityEngine;
using Xunit;
using fenteLix.Unity.Util;

// One class: the tests share the engine's static state.
public class Pruebas : Logo {
	// Each digit is a quarter second of a square wave that loud, 0 silent.
	static conejo Escena (string sonido, bool baila) {
		string f=Path.GetTempFileName();
		using (BinaryWriter w=new(File.Create(f))) {
			int n=sonido.Length*2000;
			w.Write("RIFF"u8); w.Write(36+2*n); w.Write("WAVEfmt "u8);
			w.Write(16); w.Write(0x10001); w.Write(8000); w.Write(16000); w.Write(0x100002); // PCM, mono, 8 kHz, 16 bits
			w.Write("data"u8); w.Write(2*n);
			// i/10%2*2-1 flips sign every 10 samples, a 400 Hz square wave at 8 kHz; digit 9 peaks
			// at 27000/32768, about 0.82.
			for (int i=0; i<n; i++) w.Write((short)((sonido[i/2000]-'0')*3000*(i/10%2*2-1)));
		}
		conejo c=Programa.Escena(f);
		c.GetComponent<MicControlC>().Baila(baila);
		return c;
	}

	/// <summary>
	/// Runs s*30 frames, rounded up: 0.5 gives 15.
	/// </summary>
	static void Segundos (float s) { for (int i=0; i<s*30; i++) Engine.Frame(); }

	[Fact]
	public void BailaAlSonidoYVuelveAlReposoEnSilencio () {
		// Half a second quiet, two seconds loud, then seven quiet.
		conejo c=Escena("0099999999" + new string('0', 28), true);
		Animation a=c.GetComponent<Animation>();
		Segundos(0.5f);
		Assert.Equal(0, c.Vumetro.value);
		Engine.Frame();
		Assert.Equal(("Scene", 0.5f), (a.playing, a["Scene"].speed));
		Segundos(1);
		Assert.Equal(1.75f, a["Scene"].speed, 3); // 21 loud frames over 2/3 s: Tempo 0.75
		Segundos(7);
		Assert.Equal(("idle", 0.3f), (a.playing, a["idle"].speed));
		Time.deltaTime=0.035f; // 1.4 degrees a frame
		Segundos(10.5f);
		Assert.Equal(0, c.transform.rotation.eulerAngles.y);
	}

	[Fact]
	public void HablandoSoloUnSonidoDeMasDe4sLoHaceBailar () {
		// One second loud, one quiet, then five loud: at 5 s the current sound has lasted 3 s, and
		// at 6.5 s it has lasted 4.5 s.
		conejo c=Escena("99990000" + new string('9', 20) + "0", false);
		Segundos(5);
		Assert.Equal("idle", c.GetComponent<Animation>().playing);
		Segundos(1.5f);
		Assert.Equal("Scene", c.GetComponent<Animation>().playing);
	}

	[Fact]
	public void ReseteaBorraElBaileYMuestraUnAnuncio () {
		conejo c=Escena("009999000044440", true);
		Segundos(0.5f);
		int anuncios=AdMob.shown;
		c.Resetea();
		Assert.Equal(anuncios + 1, AdMob.shown);
		Segundos(1.5f);
		Assert.Equal("Scene", c.GetComponent<Animation>().playing);
		c.Resetea();
		Segundos(1);
		Assert.Equal(1, c.Vumetro.value); // the peak before reset is forgotten
	}

	[Fact]
	public void LaWebcamYEscapeMuestranUnAnuncio () {
		conejo c=Escena("0", false);
		Material m=c.Fondo.renderer.material;
		Texture fondo=m.mainTexture;
		int anuncios=AdMob.shown;
		c.FondoTransparente(true);
		WebCamTexture cam=(WebCamTexture)m.mainTexture;
		Assert.Equal((true, 90f), (cam.isPlaying, c.Fondo.transform.localRotation.eulerAngles.z));
		c.FondoTransparente(true);
		Assert.Equal((false, fondo, 0f, anuncios + 2), (cam.isPlaying, m.mainTexture, c.Fondo.transform.localRotation.eulerAngles.z, AdMob.shown));

		WebCamDevice[] camaras=WebCamTexture.devices;
		// An empty list takes the no-camera path, and the list is restored right after for the
		// other tests.
		WebCamTexture.devices=[];
		c=Escena("0", false);
		c.FondoTransparente(true);
		WebCamTexture.devices=camaras;
		Assert.IsType<Texture2D>(c.Fondo.renderer.material.mainTexture);

		Input.released=KeyCode.Escape;
		Engine.Frame();
		Assert.True(Application.quitAsked);
		Assert.Equal(anuncios + 4, AdMob.shown);
	}

	[Fact]
	public void ElLogoSeConstruyeDeSusCadenas () {
		Assert.Equal((8, 8), (Logo.Texture.width, Logo.Texture.height));
		Assert.Equal(new Color(1, 128/255f, 0, 128/255f), ColorFromString("ff800080"));
		// Swaps in a 2x2 grid and restores the 8x8 one; the check expects row-major order, so
		// index 1 is row 0 column 1 and index 2 is row 1 column 0.
		string[,] guardado=cs;
		cs=new[,] { { "00000000", "ff0000ff" }, { "0000ffff", "00000000" } };
		width=height=2;
		Color[] colores=CreateColors();
		cs=guardado;
		width=height=8;
		Assert.Equal((new Color(1, 0, 0, 1), new Color(0, 0, 1, 1)), (colores[1], colores[2]));
	}
}
