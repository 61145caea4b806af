// Stand-in for the AC adventure framework's actions, paths and lists that the scripts extend:
// a plain stand-in with only what the scripts call.
namespace AC
{
	using System.Collections.Generic;
	using UnityEngine;

	public enum ActionCategory { Object, Sound }

	public class ActionParameter
	{
		public int ID;
		public GameObject gameObject;
		public float floatValue;
		public int intValue;
	}

	public class Action : ScriptableObject
	{
		public bool isDisplayed;
		public ActionCategory category;
		public string title;
		public string description;
		public bool isRunning;
		public bool willWait;

		public virtual void AssignValues (List<ActionParameter> parameters) {}

		public virtual float Run () { return 0f; }

		public virtual void Skip () { Run (); }

		protected T AssignFile<T> (List<ActionParameter> parameters, int parameterID, int constantID, T field) where T : Component
		{
			ActionParameter parameter = GetParameter (parameters, parameterID);
			return (parameter != null && parameter.gameObject) ? parameter.gameObject.GetComponent<T> () : field;
		}

		protected float AssignFloat (List<ActionParameter> parameters, int parameterID, float field)
		{
			ActionParameter parameter = GetParameter (parameters, parameterID);
			return (parameter != null) ? parameter.floatValue : field;
		}

		protected int AssignInteger (List<ActionParameter> parameters, int parameterID, int field)
		{
			ActionParameter parameter = GetParameter (parameters, parameterID);
			return (parameter != null) ? parameter.intValue : field;
		}

		static ActionParameter GetParameter (List<ActionParameter> parameters, int parameterID)
		{
			return (parameters != null) ? parameters.Find (p => p.ID == parameterID) : null;
		}
	}

	public class ActionListAsset : ScriptableObject
	{
		public List<Action> actions = new List<Action> ();

		// Runs each action once from its start.
		public void Interact ()
		{
			foreach (Action action in actions)
			{
				action.isRunning = false;
				action.Run ();
			}
		}
	}

	public class NodeCommand
	{
		public ActionListAsset actionListAsset;
	}

	public class Paths : MonoBehaviour
	{
		public List<Vector3> nodes = new List<Vector3> ();
		public List<NodeCommand> nodeCommands = new List<NodeCommand> ();

		public float GetLengthBetweenNodes (int a, int b)
		{
			float length = 0f;
			for (int i = a; i < b; i++) length += Vector3.Distance (nodes [i], nodes [i + 1]);
			return length;
		}

		public float GetTotalLength () { return GetLengthBetweenNodes (0, nodes.Count - 1); }
	}

	// Moveable reads no member of these.
	public enum TransformType {}

	public enum MoveMethod {}

	public class Moveable : MonoBehaviour
	{
		Vector3 from, to;
		float duration, elapsed;
		bool moving;

		/// <summary>
		/// Moves position in a straight line over transitionTime and ignores moveMethod, timeCurve
		/// and transformType, unlike AC's Moveable, which honours them.
		/// </summary>
		public void Move (Vector3 newVector, MoveMethod moveMethod, float transitionTime, TransformType transformType, bool doEulerRotation, AnimationCurve timeCurve, bool clearExisting)
		{
			from = transform.position;
			to = newVector;
			duration = transitionTime;
			elapsed = 0f;
			moving = true;
		}

		public bool IsMoving (TransformType transformType) { return moving; }

		void Update ()
		{
			if (!moving) return;
			elapsed += Time.deltaTime;
			moving = elapsed < duration;
			transform.position = moving ? Vector3.Lerp (from, to, elapsed / duration) : to;
		}
	}
}
