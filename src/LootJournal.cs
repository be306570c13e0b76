/*
 * Shows recent loot lines that each expire after baseTime seconds. A repeating tick lowers each
 * message's time and rebuilds the text from the lines still alive. It hides the journal once none
 * remain.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text;

public class LootJournal : MonoBehaviour {

	public float baseTime = 5;
	public float slowUpdateRate = 1;
	private List<LootMessage> _messages;
	public List<LootMessage> messages { 
		get { 
			if (_messages==null) {
				_messages = new List<LootMessage>();
            }
			return _messages;
		}
	}

	private Text _text;
	public Text text {
		get {
			if (_text==null) {
                _text = GetComponentInChildren<Text>();
			}
			return _text;
		}
	}

	void Start () {
		if (messages.Count>0) {
			messages.Clear();
        }
		foreach (LootMessage message in messages) {
			message.time = baseTime;
		}

		InvokeRepeating("SlowUpdate",slowUpdateRate,slowUpdateRate);
	}

	void SlowUpdate() {
		if (gameObject.activeInHierarchy) {
            var sb = new StringBuilder();

			// The i-- after RemoveAt keeps the next message from being skipped.
			for (int i = 0; i < messages.Count; i++) {
                messages[i].time-=slowUpdateRate;
				if (messages[i].time >0) {
                    sb.AppendLine(messages[i].text);
				}else {
                    messages.RemoveAt(i);
					i--;
				}
            }
			if (messages.Count > 0) {
                text.text = sb.ToString ();
            }else {
                // Clearing the list and deactivating the object both happen in Hide.
                Hide();
			}
        }
    }

    public void Hide() {
		messages.Clear();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Passing false deactivates the journal but still queues the line. Ticks only age messages
    /// while the object is active in the hierarchy.
    /// </summary>
    public void AddText(string str, bool on) {
        gameObject.SetActive(on);
        AddText(str);
    }

    /// <summary>
    /// Refreshes at once so the new line shows without waiting for the next tick; the refresh ages
    /// no line.
    /// </summary>
    public void AddText(string str) {
        messages.Add(new LootMessage(str, baseTime));
        foreach (LootMessage message in messages) message.time += slowUpdateRate;
        SlowUpdate();
    }
}

/// <summary>
/// Holds a line of text and its remaining time in seconds.
/// </summary>
public class LootMessage {
	public string text;
    public float time;

	public LootMessage () {

	}

	public LootMessage (string txt, float tm) {
		text = txt;
        time = tm;
	}
}
