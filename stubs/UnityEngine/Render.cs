// Stand-in for the Unity engine (not rebuilt here): what would be drawn or heard. Nothing is drawn;
// these keep the state the game sets, and a sound that plays unmuted writes a line naming it.
using System;

namespace UnityEngine {

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float aspect = 1.5f;
	}

	public class Material : Object {
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public void RecalculateBounds () {
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	/// <summary>
	/// Plays for a short while; isStopped is true again once that has passed.
	/// </summary>
	public class ParticleSystem : Component {
		private const float kDuration = 1f;

		public float emissionRate = 10f;
		private bool mIsPlaying;
		private double mPlayTime;

		public bool isStopped { get { return !mIsPlaying || Host.sTime - mPlayTime >= kDuration; } }

		public void Play () {
			mIsPlaying = true;
			mPlayTime = Host.sTime;
		}

		public void Simulate (float inSeconds) {
			mPlayTime = Host.sTime - inSeconds;
		}
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public float pitch = 1f;
		private bool mIsPlaying;

		public bool isPlaying { get { return mIsPlaying; } }

		public void Play () {
			mIsPlaying = true;
			if (!mute) {
				Console.WriteLine(pitch == 1f ? "sound " + name : string.Format("sound {0} (pitch {1:0.00})", name, pitch));
			}
		}

		public void Pause () {
			Silence("paused");
		}

		public void Stop () {
			Silence("stopped");
		}

		private void Silence (string inHow) {
			if (mIsPlaying && !mute) {
				Console.WriteLine("sound " + name + " " + inHow);
			}
			mIsPlaying = false;
		}
	}

	/// <summary>
	/// Editor drawing: never called outside the editor's scene view, so it draws nothing.
	/// </summary>
	public static class Gizmos {
		public static Color color;

		public static void DrawLine (Vector3 inFrom, Vector3 inTo) {
		}

		public static void DrawWireSphere (Vector3 inCenter, float inRadius) {
		}

		public static void DrawWireCube (Vector3 inCenter, Vector3 inSize) {
		}
	}
}
