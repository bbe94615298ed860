// Stand-in for the ad plugin's event listener component: _instance is set while it is in the scene.
using UnityEngine;

namespace Prime31
{
	public class ChartboostEventListener_HC : MonoBehaviour
	{
		public static ChartboostEventListener_HC _instance;

		void Awake() { _instance = this; }

		void OnDestroy() { if (ReferenceEquals(_instance, this)) _instance = null; }
	}
}
