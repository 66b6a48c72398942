using System;
using System.Collections.Generic;
using UnityEngine;
using TorlaNex.MightAndMayhem.Client.Data;

/// <summary>
/// Timed and conditional alerts, checked every frame. A timed alert shows its text as a push
/// alert when its server time is reached (or when it is triggered early) and calls back with its
/// arguments; a conditional alert calls back once its condition holds.
/// </summary>
public static class AlertManager
{
	class TimedEvent
	{
		public int Id;
		public DateTime When;
		public string Text;
		public Action<object[]> Callback;
		public object[] Args;
	}

	class ConditionalEvent
	{
		public Func<bool> Condition;
		public Action<object> Callback;
	}

	/// <summary>Runs the checks on the frame step.</summary>
	class AlertManagerRunner : MonoBehaviour
	{
		void Update()
		{
			AlertManager.Update();
		}
	}

	static int nextId = 1;
	static readonly Dictionary<int, TimedEvent> timedEvents = new Dictionary<int, TimedEvent>();
	static readonly List<ConditionalEvent> conditionalEvents = new List<ConditionalEvent>();
	static AlertManagerRunner runner = null;

	#region " Methods"

	/// <summary>
	/// Registers an alert due at the server time <paramref name="when"/>; returns its id.
	/// </summary>
	public static int RegisterEvent(DateTime when, string text, Action<object[]> callback, params object[] args)
	{
		EnsureRunner();

		int id = nextId++;
		timedEvents.Add(id, new TimedEvent { Id = id, When = when, Text = text, Callback = callback, Args = args });
		return id;
	}

	/// <summary>
	/// Fires a registered alert now instead of at its time. Unknown or already fired ids are ignored.
	/// </summary>
	public static void TriggerEvent(int id)
	{
		TimedEvent e;
		if (!timedEvents.TryGetValue(id, out e))
			return;

		Fire(e);
	}

	/// <summary>
	/// Calls back (with null) once, on the first frame the condition holds.
	/// </summary>
	public static void RegisterConditionalEvent(Func<bool> condition, Action<object> callback)
	{
		EnsureRunner();

		conditionalEvents.Add(new ConditionalEvent { Condition = condition, Callback = callback });
	}

	/// <summary>
	/// Drops every timed alert not yet fired: the account's alerts do not outlive its reset.
	/// </summary>
	public static void ClearEvents()
	{
		timedEvents.Clear();
	}

	static void Update()
	{
		if (timedEvents.Count > 0)
		{
			DateTime now = ServerTime.Now;
			List<TimedEvent> due = new List<TimedEvent>();
			foreach (TimedEvent e in timedEvents.Values)
			{
				if (e.When <= now)
					due.Add(e);
			}

			due.Sort((x, y) => x.When.CompareTo(y.When));
			foreach (TimedEvent e in due)
			{
				// A callback may have fired it already.
				if (timedEvents.ContainsKey(e.Id))
					Fire(e);
			}
		}

		if (conditionalEvents.Count > 0)
		{
			// Copied, because a callback may register new conditional events.
			foreach (ConditionalEvent e in conditionalEvents.ToArray())
			{
				if (!e.Condition())
					continue;

				conditionalEvents.Remove(e);

				e.Callback(null);
			}
		}
	}

	static void Fire(TimedEvent e)
	{
		timedEvents.Remove(e.Id);

		if (!string.IsNullOrEmpty(e.Text))
			ModalPushAlert.ShowAlert(e.Text);

		if (e.Callback != null)
			e.Callback(e.Args);
	}

	static void EnsureRunner()
	{
		if (runner != null)
			return;

		GameObject obj = new GameObject("AlertManager");
		runner = obj.AddComponent<AlertManagerRunner>();
	}

	#endregion
}
