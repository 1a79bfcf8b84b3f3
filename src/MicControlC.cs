/*
 * Each frame takes the peak absolute value of the latest 1024 microphone samples as the static
 * Volumen, and keeps in THabla the time that level first reached Sensibilidad, zero once it falls
 * below.
 */
using UnityEngine;

public class MicControlC : MonoBehaviour {
	public static float Volumen;
	public static bool Bailando;
	public static float THabla;
	public float Sensibilidad=0.05f;
	AudioClip clip;
	float[] muestras=new float[1024];

	void Start () {
		clip=Microphone.Start(null,true,10,44100);
	}

	public void Baila(bool act)
	{
		Bailando=act;
	}

	void Update () {
		int pos=Microphone.GetPosition(null)-muestras.Length;
		if(pos<0)
			pos+=clip.samples;
		clip.GetData(muestras,pos);
		Volumen=0.0f;
		foreach(float m in muestras)
		{
			if(Mathf.Abs(m)>Volumen)
				Volumen=Mathf.Abs(m);
		}
		if(Volumen<Sensibilidad)
			THabla=0.0f;
		else if(THabla==0.0f)
			THabla=Time.time;
	}
}
