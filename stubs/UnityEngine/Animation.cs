// Engine stand-in (not Unity): Animator and its assets. Nothing is animated: the animator keeps its
// values, Play records the state name, and the current state's info and clips reflect that name.
using System.Linq;

namespace UnityEngine
{
	public class AnimationClip : Object { public float length { get; set; } = 1f; }

	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	public struct AnimatorClipInfo { public AnimationClip clip { get; set; } }

	public struct AnimatorStateInfo { public float length { get; set; } }

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public int layerCount { get; set; } = 1;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		/// <summary>The state the last Play named (stand-in only; nothing is animated).</summary>
		public string stateName { get; private set; } = "";

		/// <summary>
		/// Takes effect at once here; Unity changes the state only at the next Animator update.
		/// </summary>
		public void Play(string stateName) { this.stateName = stateName ?? ""; }

		AnimationClip CurrentClip { get { return runtimeAnimatorController == null ? null : runtimeAnimatorController.animationClips.FirstOrDefault(c => c != null && c.name == stateName); } }
		/// <summary>The recorded state, as long as its clip of that name (a state without a clip lasts 1 s).</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var clip = CurrentClip;
			return new AnimatorStateInfo { length = clip == null ? 1f : clip.length };
		}
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			var clip = CurrentClip;
			return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { clip = clip } };
		}
	}
}
