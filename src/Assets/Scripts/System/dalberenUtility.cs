/*
 * Static helpers that show race times as minutes, seconds and hundredths, compare times at that
 * displayed precision, and apply quadratic easing.
 */
using UnityEngine;

public class dalberenUtility
{
	public static string timeToString(float time)
	{
		// Example: 125.678 gives 125678, so hundredths 67, seconds 5 and minutes 2, shown as
		// 02"05'67. Minutes are capped at 99 while seconds still wrap.
		int totalHundredths = (int) (time*1000);
		int hundredths = (totalHundredths % 1000)/10;
		int seconds = (totalHundredths / 1000) % 60;
		int minutes = (totalHundredths / (1000 * 60));


		minutes = Mathf.Clamp(minutes,0,99);
		string s = string.Format("{0:00}\"{1:00}'{2:00}",minutes,seconds,hundredths);
		return s;
	}

	public static string timeToStringLong(float time)
	{
		int totalHundredths = (int) (time*1000);
		// Hours are split off first so minutes stay under 60: 3725.5 is shown as 1hrs 02"05'50.
		int hours = totalHundredths / (1000 * 60 * 60);
		totalHundredths = totalHundredths% (1000 * 60 * 60);
		int hundredths = (totalHundredths % 1000)/10;
		int seconds = (totalHundredths / 1000) % 60;
		int minutes = (totalHundredths / (1000 * 60));


		minutes = Mathf.Clamp(minutes,0,99);
		string s = string.Format("{0}hrs {1:00}\"{2:00}'{3:00}",hours,minutes,seconds,hundredths);
		return s;
	}

	public static string hundredthsToString(int totalHundredths)
	{
		// Multiplying by 10 puts the input in the units the other formatters use: 6543 is shown as
		// 01"05'43.
		totalHundredths *= 10;
		int hundredths = (totalHundredths % 1000)/10;
		int seconds = (totalHundredths / 1000) % 60;
		int minutes = (totalHundredths / (1000 * 60));


		minutes = Mathf.Clamp(minutes,0,99);
		string s = string.Format("{0:00}\"{1:00}'{2:00}",minutes,seconds,hundredths);
		return s;
	}

	public static float easeIn(float time, float start, float end, float duration)
	{
		float c = end-start;
		// Time is clamped, so values outside 0 to duration give start or end. Halfway through,
		// easeIn has covered a quarter of the change and easeOut three quarters.
		time = Mathf.Clamp(time,0,duration);
		float t = time / duration;	
		return c * t * t + start;
	}

	public static float easeOut(float time, float start, float end, float duration)
	{
		float c = end-start;
		time = Mathf.Clamp(time,0,duration);
		float t = time / duration;
		return -c * t * (t - 2) + start;
	}

	/// <summary>
	/// Returns the difference in displayed hundredths: negative when time1 shows smaller, and zero
	/// when both show the same even if the floats differ. 65.4321 counts as 6543.
	/// </summary>
	public static int CompareDisplayTimes(float time1, float time2)
	{
		int totalHundredths = (int) (time1*1000);
		int hundredths = (totalHundredths % 1000)/10;
		int seconds = (totalHundredths / 1000) % 60;
		int minutes = (totalHundredths / (1000 * 60));
		minutes = Mathf.Clamp(minutes,0,99);
		
		int totalHundredths2 = (int) (time2*1000);
		int hundredths2 = (totalHundredths2 % 1000)/10;
		int seconds2 = (totalHundredths2 / 1000) % 60;
		int minutes2 = (totalHundredths2 / (1000 * 60));
		minutes2 = Mathf.Clamp(minutes2,0,99);

		int val1 = hundredths + seconds * 100 + minutes * 60 * 100;
		int val2 = hundredths2 + seconds2 * 100 + minutes2 * 60 * 100;
		return (val1-val2);
	}

	/// <summary>
	/// Applies the same reduction as CompareDisplayTimes to a single time.
	/// </summary>
	public static int CalculateDisplayHundredths(float time1)
	{
		int totalHundredths = (int) (time1*1000);
		int hundredths = (totalHundredths % 1000)/10;
		int seconds = (totalHundredths / 1000) % 60;
		int minutes = (totalHundredths / (1000 * 60));
		minutes = Mathf.Clamp(minutes,0,99);
		
		int val1 = hundredths + seconds * 100 + minutes * 60 * 100;
		return val1;
	}
}
