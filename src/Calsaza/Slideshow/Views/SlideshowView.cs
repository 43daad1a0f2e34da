using System;
using System.Collections;
using Slash.Unity.DataBind.StrangeIoC;
using UnityEngine;

namespace Belterex.Catalog.Calsaza.Slideshow.Views
{
	/// <summary>
	/// Shows looks one after the other: every LookDuration seconds it asks for a new look rendered
	/// into LookTexture.
	/// </summary>
	public class SlideshowView : DataContextView<SlideshowContext>
	{
		[Tooltip("Seconds each look is shown")]
		public float LookDuration = 5f;

		[Tooltip("Texture the looks are rendered into")]
		public RenderTexture LookTexture;

		public event Action<RenderTexture> CreateNewLook;

		public void StartSlideshow()
		{
			this.StartCoroutine(this.RunSlideshow());
		}

		private IEnumerator RunSlideshow()
		{
			while (true)
			{
				this.CreateNewLook?.Invoke(this.LookTexture);
				yield return new WaitForSeconds(this.LookDuration);
			}
		}
	}
}
