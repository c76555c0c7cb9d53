/*
 * LANRIDOREvent holds event-name constants. LANRIDOREventManager lazily creates one shared
 * instance that maps each name to a UnityEvent. Adding a listener creates the entry on first use,
 * while removing or triggering an unknown name does nothing. A trigger therefore reaches only
 * listeners added before it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class LANRIDOREvent {
	
	public static string NO_MONEY = "no_money";
	public static string CLOUD_LOAD_START = "cloud_load_start";
	public static string CLOUD_LOADED = "cloud_loaded";
	public static string BUY = "buy";
	public static string UPDATE_GUI = "update_gui";
}

public class LANRIDOREventManager {
	private readonly Dictionary <string, UnityEvent> eventDictionary;
    public static LANRIDOREventManager instance;
	
	private LANRIDOREventManager () {
		eventDictionary = new Dictionary<string, UnityEvent>();
	}
	
	
	public static LANRIDOREventManager Instance {
		get {
			return instance ?? (instance = new LANRIDOREventManager ());
		}
	}
	
	public static void AddEventListener (string eventName, UnityAction listener) {
		UnityEvent unityEvent = null;
		if (Instance.eventDictionary.TryGetValue (eventName, out unityEvent)) {
			unityEvent.AddListener (listener);
		} else {
			unityEvent = new UnityEvent();
			unityEvent.AddListener (listener);
			// Add cannot hit a duplicate key here, since TryGetValue just found no entry.
			Instance.eventDictionary.Add (eventName, unityEvent);
		}
	}
	
	public static void RemoveEventListener (string eventName, UnityAction listener) {
		UnityEvent unityEvent = null;
		if (Instance.eventDictionary.TryGetValue (eventName, out unityEvent)) {
			unityEvent.RemoveListener (listener);
		}
	}
	
	public static void TriggerEvent (string eventName) {
		UnityEvent unityEvent = null;
		if (Instance.eventDictionary.TryGetValue (eventName, out unityEvent)) {
			unityEvent.Invoke ();
		}
	}
}
