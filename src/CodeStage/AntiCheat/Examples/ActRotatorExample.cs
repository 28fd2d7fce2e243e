/*
 * Spins this object about its Y axis at speed degrees per second, frame-rate independent.
 */
using UnityEngine;

namespace CodeStage.AntiCheat.Examples
{
	[AddComponentMenu("")]
	public class ActRotatorExample : MonoBehaviour
	{
		[Range(1, 100)]
		public float speed = 5;

		private void Update()
		{
			transform.Rotate(0, speed * Time.deltaTime, 0);
		}
	}
}
