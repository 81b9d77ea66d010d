using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen image to black (direction 1) or back to clear (direction -1) over fadeTime
/// seconds, so a scene change happens behind a black screen.
/// </summary>
public class Fading : MonoBehaviour
{
		public Image fadeImage;
		public float fadeTime = 1;
		float alpha;
		int fadeDir = -1;

		// Update is called once per frame
		void Update ()
		{
				alpha = Mathf.Clamp01 (alpha + fadeDir * Time.deltaTime / fadeTime);
				fadeImage.color = new Vector4 (0, 0, 0, alpha);
		}

		/// <summary>
		/// Starts the fade and returns how many seconds it takes.
		/// </summary>
		public float BeginFade (int direction)
		{
				fadeDir = direction;
				return fadeTime;
		}
}
