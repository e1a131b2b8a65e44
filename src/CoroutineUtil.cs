/*
 * Yields until the given unscaled seconds have passed, even when Time.timeScale is zero.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtil {

	public static IEnumerator WaitForRealSeconds(float time) {
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time) {
			yield return null;
		}
	}

}
