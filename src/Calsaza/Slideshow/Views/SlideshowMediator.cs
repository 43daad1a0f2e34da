/*
 * Drives the slideshow view. On registration it subscribes to the view's requests for a new look,
 * starts the slideshow and creates a context with the call to action visible. Each request creates
 * a random look and renders it into the render texture the view supplied. While the context is
 * registered, the call-to-action signal sets its visibility.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Shuffling.Signals;
using Belterex.Catalog.Calsaza.LookRenderer.Signals;
using Belterex.Catalog.Calsaza.Slideshow.Signals;

namespace Belterex.Catalog.Calsaza.Slideshow.Views
{
	public class SlideshowMediator : DataContextMediator<SlideshowView, SlideshowContext>
	{
		#region Properties

		[Inject]
		public CreateRandomLookSignal CreateRandomLookSignal { get; set; }

		[Inject]
		public RenderLookSignal RenderLookSignal { get; set; }

		[Inject]
		public SetCallToActionVisibilitySignal SetCallToActionVisibilitySignal { get; set; }

		#endregion

		#region Public Methods

		public override void OnRegister()
		{
			base.OnRegister();

			// The handler is attached before StartSlideshow, so a look request raised during start
			// is not missed.
			this.View.CreateNewLook += this.OnCreateNewLook;
			this.View.StartSlideshow();
			this.Context = new SlideshowContext
			{
				IsCallToActionVisible = true
			};
		}

		public override void OnRemove()
		{
			base.OnRemove();

			this.View.CreateNewLook -= this.OnCreateNewLook;
		}

		#endregion

		#region Protected Methods

		protected override void RegisterContext(SlideshowContext context)
		{
			base.RegisterContext(context);

			this.SetCallToActionVisibilitySignal.AddListener(this.OnSetCallToActionVisibility);
		}

		protected override void UnregisterContext(SlideshowContext context)
		{
			base.UnregisterContext(context);

			this.SetCallToActionVisibilitySignal.RemoveListener(this.OnSetCallToActionVisibility);
		}

		#endregion

		#region Private Methods

		private void OnCreateNewLook(UnityEngine.RenderTexture targetTexture)
		{
			this.CreateRandomLookSignal.Dispatch(
				look => this.RenderLookSignal.Dispatch(
					new RenderLookParams
					{
						Look = look,
						TargetTexture = targetTexture
					}
				)
			);
		}

		private void OnSetCallToActionVisibility(bool isCallToActionVisible)
		{
			// The listener exists only while a context is registered, so Context is set whenever
			// this runs.
			this.Context.IsCallToActionVisible = isCallToActionVisible;
		}

		#endregion
	}
}
