using UnityEngine;

/// <summary>
/// AKA Can't Touch This - The central behavioural core to the game. It's just hardware and software interfacing here
/// No elements of the game specifically per level are handled here.
/// </summary>
public class SuperCoreScript : MonoBehaviour
{
	/// <summary>
	/// Counts frames before moving on to the splash scene.
	/// </summary>
	private int m_counter;
	
	private void Start()
	{
        m_counter = 0;
        //Set our default scale.
        ScreenHandler.setPerformanceScale(1.0f);
        ScreenHandler.setUIScale( 1.0f );

		if( Application.platform == RuntimePlatform.Android )
		{
			QualitySettings.antiAliasing = 0;

			// Uses the shorter side so the limit applies the same way in either orientation.
			int shortestSide = Screen.width;
			if( Screen.height < shortestSide )
			{
				shortestSide = Screen.height;
			}

            //Reduce the default possible resolution down to something manageable, as some devices
            //in this day and age are pushing higher - making for massive images on screen.
            if (shortestSide > 480)
            {
                float performanceScale = 1.0f;
                // Scale falls linearly from 1.0 at 480 px to 0.75 at 800 px and stays at 0.75
                // beyond. For example, 640 gives 160/320 = 0.5, which yields 0.875.
                int remainingHeight = shortestSide - 480;
                //The scale of lost perfomance we pick up compared to the extra resolution we need.
                float remainingHeightScale = (float)remainingHeight / 320.0f;
                performanceScale = Mathf.Lerp(1.0f, 0.75f, remainingHeightScale);

                performanceScale = Mathf.Clamp(performanceScale, 0.75f, 1.0f);

                int newHeight = Screen.height;
                int newWidth = Screen.width;
                newWidth = (int)(performanceScale * Screen.width);
                newHeight = (int)(performanceScale * Screen.height);
                QualitySettings.antiAliasing = 0;

                ScreenHandler.setPerformanceScale(performanceScale);
                // The UI scale is the inverse so the UI keeps its on-screen size at the lower
                // resolution. For example, 0.875 gives about 1.14.
                ScreenHandler.setUIScale(1.0f / performanceScale);
                Screen.SetResolution(newWidth, newHeight, true, 60);
            }
        }

        // Loads the save data before the splash scene.
        SuperCore.instance();

		Application.targetFrameRate = 60;

        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;

		LevelHandler.poke();
    }
	
	private void Update()
	{
		m_counter++;
		
		// Waits ten frames, then asks for the splash scene on every frame until the scene changes.
		if( m_counter > 10)
		{
			Application.LoadLevel("SplashScene");
		}
	}
}
