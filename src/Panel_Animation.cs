using UnityEngine;

/// <summary>
/// Opening animation of a panel: on RunAnimationStart the panel grows from nothing to full size
/// over animationTime seconds.
/// </summary>
public class Panel_Animation : MonoBehaviour
{
		public float animationTime = 0.3f;
		float time;
		bool isRun;

		// Update is called once per frame
		void Update ()
		{
				if (isRun) {
						time += Time.deltaTime;
						transform.localScale = Vector3.Lerp (new Vector3 (0, 0, 1), Vector3.one, time / animationTime);

						if (time >= animationTime) {
								isRun = false;
						}
				}
		}

		void RunAnimationStart ()
		{
				time = 0;
				isRun = true;
				transform.localScale = new Vector3 (0, 0, 1);
		}
}
