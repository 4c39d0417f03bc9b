// Stand-in for the Spine runtime's Unity component and skeleton: it keeps the animation and skin the
// scripts set; nothing is drawn.
using UnityEngine;

namespace Spine.Unity {
	public class SkeletonAnimation : MonoBehaviour {
		public string AnimationName;
		public bool loop = true;
		public float timeScale = 1;
		public string initialSkinName;
		public Skeleton skeleton = new Skeleton();
	}
}

namespace Spine {
	public class Skeleton {
		public string skinName;
		public void SetSkin(string skinName) { this.skinName = skinName; }
	}
}
