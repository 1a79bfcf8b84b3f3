/*
 * Animates the character in time with microphone volume read from MicControlC's static fields.
 * Update tracks the loudest volume seen, shows the current volume against that peak on the slider,
 * and estimates a tempo from how fast loud frames pile up. Loud input starts a dance, and about
 * 4.5 s of quiet slows it back to idle. FondoTransparente switches the background plane between
 * the first webcam's feed and its starting texture.
 */
using UnityEngine;
using fenteLix.Unity.Util;
using UnityEngine.UI;



public class conejo : MonoBehaviour {
	private Animation anim;
	public float MaxLevel=5.0f; 
		
	public float distance = 10.0f;
	public float goDepth = 4.0f;
	public Slider Vumetro;

	
	
	bool Bailando;
	float tiempo;
	float MaxValorVu;
    Quaternion Rotacion;
	float Gira;
	int ContaPicos;
	float Tempo;
	float TIni;
	public Toggle BailaBtn;
	float Tempo2;

	

	public GameObject Fondo;	
	private Vector3 v3ViewPort;
	private Vector3 v3BottomLeft;
	private Vector3 v3TopRight;
    WebCamTexture webcamTexture;
	WebCamDevice[] devices;
	Texture FondoIni;
	Quaternion PlanoRot;

	
    /// <summary>
    /// Stopping restores the texture and rotation saved in Start. Starting turns the plane 90
    /// degrees about z.
    /// </summary>
    public void FondoTransparente(bool act)
	{
		
		GameObject.Find("publicidadadmob").GetComponent<Menu>().SendMessage("MuestraCompleto");
		if(devices.Length>0)
		{
            webcamTexture.deviceName = devices[0].name;
		    if (webcamTexture.isPlaying)
		    {
		        webcamTexture.Stop();
				Fondo.renderer.material.mainTexture=FondoIni;
				Fondo.transform.localRotation=PlanoRot;
		    }
		    else
		    {
		        webcamTexture.Play();
				Fondo.transform.Rotate(0,0,90);
		        Fondo.renderer.material.mainTexture = webcamTexture;
		    }
			
		}
		
	}
	
	// Use this for initialization
	void Start () {

       webcamTexture = new WebCamTexture();
	   devices = WebCamTexture.devices;
       FondoIni=Fondo.renderer.material.mainTexture;
		anim= GetComponent<Animation>();
		anim.Play("idle");
		Bailando= false;
		tiempo=0.0f;
		
		Rotacion=transform.localRotation;
		PlanoRot=Fondo.transform.localRotation;
		Tempo2=1.0f;
		
	}
	
	void AjustaVel(float vel)
	{
    	
            foreach (AnimationState state in anim)
            {
                state.speed = vel;
            }
	}
	
	/// <summary>
	/// Clears the peak and counters so the meter recalibrates. If a dance is running, tiempo
	/// restarts at now, so the quiet-stop check waits 2 s again; otherwise 0 lets a new dance
	/// start.
	/// </summary>
	public void Resetea()
	{
			ContaPicos=0;
			MaxValorVu=0.0f;
			MaxLevel=5.0f;
			Gira=0;
			tiempo=Bailando?Time.time:0.0f;
			GameObject.Find("publicidadadmob").GetComponent<Menu>().SendMessage("MuestraCompleto");
	
	}
	
	// Update is called once per frame
	void Update () {

		if(!MicControlC.Bailando)
		{
			float T=Time.time-MicControlC.THabla;
			transform.localRotation=Rotacion;
			// "Scene" plays only once THabla is set and more than 4 s have passed since it.
			if(T>4.0f && MicControlC.THabla>0)
			{
			  anim.Play("Scene");
			}
			else
			{
			   anim.Play("idle");

				
				
			}
			Gira=0.0f;	
		}
		if(Gira>0.0f)
		{
			transform.Rotate(0,Time.deltaTime*40.0f,0);
			// Spins at 40 degrees/s and stops once yaw wraps back near 0, no sooner than 2 s after
			// the spin began.
			if(transform.rotation.eulerAngles.y<Time.deltaTime*40.0f && Time.time-Gira>2.0f)
					{
						transform.localRotation=Rotacion;
						Gira=0.0f;	
					}
			
		}
		
		if(MicControlC.Volumen>MaxValorVu)
		{
			MaxValorVu=MicControlC.Volumen;
		}
		
		// Dancing starts above half the peak: a peak of 8 means volume must exceed 4.
		MaxLevel=MaxValorVu/2.0f;
		// The meter is relative to the peak, so the current peak reads 1.0; with no peak yet it reads 0.
		Vumetro.value=MaxValorVu>0.0f?MicControlC.Volumen/MaxValorVu:0.0f;
		if(Vumetro.value>0.7f)
		{
			if(ContaPicos==0)
			{
				TIni=Time.time;
			}
			// Loud frames are counted even if quiet frames fall between them. With 21 counted over
			// 0.5 s, Tempo = 1/0.5/2 = 1.0, clamped to 0..2.
			ContaPicos++;
			if(ContaPicos>20 && (Time.time-TIni)>0.2f && TIni>0)
			{
				
				ContaPicos=0;
				Tempo=(1.0f/(Time.time-TIni));
				Tempo=Tempo/2.0f;
				if(Tempo<0)
				{
					Tempo=0;
				}
				if(Tempo>2.0f)
				{
					Tempo=2.0f;
				}
				Debug.Log("Tempo: "+Tempo);
				
				TIni=0;
			}
		}
		if (Input.GetKeyUp(KeyCode.Escape)) {
			GameObject.Find("publicidadadmob").GetComponent<Menu>().SendMessage("MuestraCompleto");
			Application.Quit();
		}


		if(Bailando && Mathf.FloorToInt(Time.timeSinceLevelLoad) % 1 == 0)
		{
			
			float Volum=Vumetro.value;
			if(Volum>1.0f)
				Volum=1.0f;
			// Animation speed runs from 1 to 3 as Tempo goes from 0 to 2.
			AjustaVel(1.0f+Tempo);
			if(Volum>0.9 && Gira==0.0f && Time.timeSinceLevelLoad>10.0f)
			{
				Gira=Time.time;	
			}
			
			
		}

		// tiempo being 0 blocks a retrigger until the dance ends.
		if(MicControlC.Volumen >MaxLevel && !Bailando && tiempo==0.0f)
		{
			Bailando=true;
			anim.Play("Scene");
			tiempo=Time.time;	
			AjustaVel(0.5f);
			
		}
		

		if(Time.time-tiempo>2.0f && Time.timeSinceLevelLoad>2.0f && Bailando && Vumetro.value<0.2f)
		{
			// Tempo2 drops 0.2 per second of quiet, so falling from 1.0 below 0.1 takes about 4.5
			// s. It resets only when the dance stops.
			Tempo2=Tempo2-Time.deltaTime*0.2f;
			AjustaVel(Tempo2);
			if(Tempo2<0.1f)
			{
				Tempo=0;
				Tempo2=1.0f;
				Bailando=false;
				tiempo=0.0f;
				anim.Play("idle");
				
				AjustaVel(0.3f);
			}
			
		}
		
	
	}
	
	
}
