// Stand-in for the native share plugin's NativeShare (global namespace; outside code, not in this
// repository): there is no share sheet here, so Share() records what would be shared, hands it on
// through the Shared event and logs it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeShare {
	/// <summary>Every share made, in order.</summary>
	public static readonly List<NativeShare> History = new List<NativeShare>();

	/// <summary>Raised by Share() with the finished share.</summary>
	public static event Action<NativeShare> Shared;

	public readonly List<string> Files = new List<string>();

	public string Title { get; private set; }

	public string Subject { get; private set; }

	public string Text { get; private set; }

	public NativeShare AddFile(string filePath) {
		this.Files.Add(filePath);
		return this;
	}

	public NativeShare SetTitle(string title) {
		this.Title = title;
		return this;
	}

	public NativeShare SetSubject(string subject) {
		this.Subject = subject;
		return this;
	}

	public NativeShare SetText(string text) {
		this.Text = text;
		return this;
	}

	public void Share() {
		History.Add(this);
		Debug.LogFormat("NativeShare: '{0}' ({1}) with {2} file(s): {3}", this.Title, this.Subject, this.Files.Count, string.Join(", ", this.Files));
		Shared?.Invoke(this);
	}
}
