/*
 * Raises a serialized UnityEvent when Escape, which Unity reports for the Android back button, is
 * pressed, but only on Android. The component disables itself on other platforms, and each time it
 * is enabled it waits 0.25 seconds before it listens.
 */
namespace AndroidTools
{
	using UnityEngine;
	using System.Collections;
	using UnityEngine.Events;
	using System;
	
	/// <summary>
	/// Handles back button clicks
	/// </summary>
	[AddComponentMenu("AndroidTools/BackButton", 30)]
	public class BackButton : MonoBehaviour
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		bool defaultEnabled;
		
		bool available;
		[UnityEngine.Serialization.FormerlySerializedAs("onClick")]
		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		void Start ()
		{
			defaultEnabled = Application.platform == RuntimePlatform.Android;

			if (!defaultEnabled)
				enabled = false;
		}
		
		void OnEnable ()
		{
			StartCoroutine("Enable");
		}

		IEnumerator Enable ()
		{
			yield return new WaitForSeconds(0.25f);
			available = defaultEnabled;
		}

		/// <summary>
		/// Availability drops at once, so after re-enabling, Escape is ignored until the delay
		/// passes again.
		/// </summary>
		void OnDisable ()
		{
			available = false;
		}

		void Update ()
		{
			if (!available)
				return;

			if (Input.GetKeyDown(KeyCode.Escape))
				m_OnClick.Invoke();
		}
	}
}
