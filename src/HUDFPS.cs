using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{

		// Attach this to a UI Text to make a frames/second indicator.
		//
		// It calculates frames/second over each updateInterval,
		// so the display does not keep changing wildly.
		//
		// It is also fairly accurate at very low FPS counts (<10).
		// We do this not by simply counting frames per interval, but
		// by accumulating FPS for each frame. This way we end up with
		// correct overall FPS even if the interval renders something like
		// 5.5 frames.
		public float updateInterval = 0.5F;
		
		private float accum = 0; // FPS accumulated over the interval
		private int frames = 0; // Frames drawn over the interval
		private float timeleft; // Left time for current interval
		
		Text fpsText;

	public static int fpsCount;
		void  Start ()
		{
				fpsText = gameObject.GetComponent<Text> ();
				// Without a Text component the script disables itself and never updates.
				if( !gameObject.GetComponent<Text>() )
				{
						Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
						enabled = false;
						return;
				}
				timeleft = updateInterval;  
		}
		
		void  Update ()
		{
				timeleft -= Time.deltaTime;
				// This is a per-frame FPS scaled by timeScale. Frames of 0.02 s and 0.03 s at
				// scale 1 average (50 + 33.3) / 2 = 41.67.
				accum += Time.timeScale/Time.deltaTime;
				++frames;
				
				// Interval ended - update GUI text and start new interval
				if( timeleft <= 0.0 )	
				{
						// display two fractional digits (f2 format)
						float fps = accum/frames;
						string format = System.String.Format("{0:F2} FPS",fps);
						fpsText.text = format;
				
				// Each interval above 40 FPS counts up, and at 10 such intervals "fps" is stored
				// as 1. Any interval below 40 counts down and stores 0, so the counter can reach
				// -1. Exactly 40 changes nothing.
				if(fps > 40 && fpsCount < 10)
				{
							fpsCount++;
						if(fpsCount>=10)				
							PlayerPrefs.SetInt("fps",1);
							
							
				}
				else if(fps < 40 && fpsCount >= 0)
				{
							fpsCount--;
				PlayerPrefs.SetInt("fps",0);
				
						}


						// Below 30 FPS the text is yellow, otherwise it is green.
						if(fps < 30)
								fpsText.color = Color.yellow;
						else 
						{
								if(fps < 10)
										fpsText.color = Color.red;
								else
										fpsText.color = Color.green;
						}
						timeleft = updateInterval;
						accum = 0.0F;
						frames = 0;
				}
		}
}
