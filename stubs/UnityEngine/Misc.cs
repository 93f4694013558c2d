// Stand-in for Unity's audio, particles, curves and saved preferences: they keep their state, nothing is heard or drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public bool playOnAwake;
		bool m_playing;

		internal override void awake()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		public bool isPlaying { get { return m_playing; } }
		/// <summary>
		/// Play only sets the flag, so isPlaying stays true until Stop even without loop, whereas
		/// Unity clears it when a non-looping clip ends.
		/// </summary>
		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
	}

	public class ParticleSystem : Component
	{
		public bool playOnAwake;
		public bool enableEmission = true;
		public float emissionRate = 10;
		public float startSpeed = 5;
		bool m_playing;
		float m_time;

		internal override void awake()
		{
			if (playOnAwake)
			{
				Play();
			}
		}

		public bool isPlaying { get { return m_playing; } }
		public float time { get { return m_time; } }

		public void Play() { m_playing = true; }
		public void Stop() { m_playing = false; }
		public void Clear() { m_time = 0; }

		public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

		public void Simulate(float t, bool withChildren, bool restart)
		{
			m_time = restart ? t : m_time + t;
			m_playing = false;
		}
	}

	// How a curve goes on past its last key: held (Default), repeated (Loop), or back and forth (PingPong).
	public enum WrapMode
	{
		Default = 0,
		Loop = 2,
		PingPong = 4
	}

	public class AnimationCurve
	{
		float[] m_times;
		float[] m_values;
		public WrapMode postWrapMode;

		public AnimationCurve(float[] times, float[] values)
		{
			m_times = times;
			m_values = values;
		}

		// Host: a straight curve between two keys.
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new float[] { timeStart, timeEnd }, new float[] { valueStart, valueEnd });
		}

		// Linear between keys, held at the start; past the end as postWrapMode says.
		public float Evaluate(float time)
		{
			// Keys are joined by straight lines with no tangents, so only curves with straight
			// segments, such as those from Linear, evaluate as in Unity.
			float start = m_times[0];
			float length = m_times[m_times.Length - 1] - start;
			if (time > start + length && length > 0 && postWrapMode != WrapMode.Default)
			{
				float t = (time - start) % (postWrapMode == WrapMode.Loop ? length : 2 * length);
				time = start + (t > length ? 2 * length - t : t);
			}
			if (time <= m_times[0])
			{
				return m_values[0];
			}
			for (int i = 1; i < m_times.Length; i++)
			{
				if (time <= m_times[i])
				{
					float t = (time - m_times[i - 1]) / (m_times[i] - m_times[i - 1]);
					return m_values[i - 1] + (m_values[i] - m_values[i - 1]) * t;
				}
			}
			return m_values[m_values.Length - 1];
		}
	}

	// Kept in memory; Save() writes them to Host.prefsPath, read back at the next start.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values = new Dictionary<string, string>();

		internal static void load()
		{
			s_values.Clear();
			if (File.Exists(Host.prefsPath))
			{
				foreach (string line in File.ReadAllLines(Host.prefsPath))
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
					{
						s_values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> v in s_values)
			{
				lines.Add(v.Key + "\t" + v.Value);
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(Host.prefsPath));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(Host.prefsPath, lines);
		}

		public static void DeleteAll() { s_values.Clear(); }

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int i;
			return s_values.TryGetValue(key, out v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v;
			float f;
			return s_values.TryGetValue(key, out v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
		}

		public static void SetInt(string key, int value) { s_values[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { s_values[key] = value.ToString("R", CultureInfo.InvariantCulture); }
	}
}
