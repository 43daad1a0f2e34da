/*
 * Turns a shuffle button press into a random look that is then loaded. The mediator subscribes to
 * the context's Shuffle event while the context is registered and drops it on unregister. Each
 * press first shows a wait overlay with the view's message, then requests the look and loads it.
 */
using Slash.Unity.DataBind.StrangeIoC;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Shuffling.Signals;
using Belterex.Catalog.Calsaza.WaitOverlay.Signals;

namespace Belterex.Catalog.Calsaza.Shuffling.Views
{
	public class ShuffleButtonMediator : DataContextMediator<ShuffleButtonView, ShuffleButtonContext>
	{
		#region Properties

		[Inject]
		public CreateRandomLookSignal CreateRandomLookSignal { get; set; }

		[Inject]
		public HideWaitOverlaySignal HideWaitOverlaySignal { get; set; }

		[Inject]
		public LoadLookSignal LoadLookSignal { get; set; }

		[Inject]
		public ShowWaitOverlaySignal ShowWaitOverlaySignal { get; set; }

		#endregion

		#region Protected Methods

		protected override void RegisterContext(ShuffleButtonContext context)
		{
			context.Shuffle += this.OnShuffle;
		}

		protected override void UnregisterContext(ShuffleButtonContext context)
		{
			context.Shuffle -= this.OnShuffle;
		}

		#endregion

		#region Private Methods

		private void OnShuffle()
		{
			this.ShowWaitOverlaySignal.Dispatch(
				new ShowWaitOverlayParams
				{
					Message = this.View.WaitForRandomLookMessage
				});
			// The overlay is hidden only from the load callback, so if no look is delivered or
			// loading never calls back, it stays visible.
			this.CreateRandomLookSignal.Dispatch(
				look =>
					this.LoadLookSignal.Dispatch(
						new LoadLookParams
						{
							Look = look,
							Callback = () => this.HideWaitOverlaySignal.Dispatch()
						}
					)
			);
		}

		#endregion
	}
}
