/*
 * Connects the look editor view to app-wide signals and ClothingSelectionService. It creates the
 * view's context. On registration it copies the service's current look into the context and
 * subscribes to the context's SelectClothing event and five signals, each handler writing one
 * context value. Unregistration removes the same six subscriptions. In the other direction, a
 * selection from the UI becomes a SelectClothingSignal carrying the clothing's index in the
 * service's available clothings.
 */
using Slash.Unity.DataBind.StrangeIoC;
using System;
using UnityEngine;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.LookEditor.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Looks;

namespace Belterex.Catalog.Calsaza.LookEditor.Views
{
	public class LookEditorMediator : DataContextMediator<LookEditorView, LookEditorContext>
	{
		[Inject]
		public ChangeLookEditorStateSignal ChangeLookEditorStateSignal { get; set; }

		[Inject]
		public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public HighlightClothingSignal HighlightClothingSignal { get; set; }

		[Inject]
		public SelectClothingSignal SelectClothingSignal { get; set; }

		[Inject]
		public SelectedClothingChangedSignal SelectedClothingChangedSignal { get; set; }

		public override void OnRegister()
		{
			base.OnRegister();
			// The editor starts switched on until ChangeLookEditorStateSignal says otherwise.
			View.Context = new LookEditorContext
			{
				IsOn = true
			};
		}

		protected override void RegisterContext(LookEditorContext context)
		{
			// Seeds the look from the service so the context has one before any
			// EditingLookChangedSignal arrives.
			context.Look = ClothingSelectionService.Look;
			context.SelectClothing += OnSelectClothing;
			ChangeLookEditorStateSignal.AddListener(OnChangeLookEditorState);
			ClothingsChangedSignal.AddListener(OnClothingChanged);
			SelectedClothingChangedSignal.AddListener(OnSelectedClothingChanged);
			EditingLookChangedSignal.AddListener(OnEditingLookChanged);
			HighlightClothingSignal.AddListener(OnHighlightClothing);
		}

		protected override void UnregisterContext(LookEditorContext context)
		{
			context.SelectClothing -= OnSelectClothing;
			ChangeLookEditorStateSignal.RemoveListener(OnChangeLookEditorState);
			ClothingsChangedSignal.RemoveListener(OnClothingChanged);
			SelectedClothingChangedSignal.RemoveListener(OnSelectedClothingChanged);
			EditingLookChangedSignal.RemoveListener(OnEditingLookChanged);
			HighlightClothingSignal.RemoveListener(OnHighlightClothing);
		}

		private void OnChangeLookEditorState(bool isOn)
		{
			Context.IsOn = isOn;
		}

		private void OnClothingChanged()
		{
			Context.ClothingChangedTrigger.Invoke();
		}

		private void OnEditingLookChanged(LookContext newEditingLook)
		{
			Context.Look = newEditingLook;
		}

		private void OnHighlightClothing(ClothingContext highlightClothing)
		{
			Context.HighlightClothing = highlightClothing;
		}

		private void OnSelectClothing(ClothingContext clothing)
		{
			// Without a selected category nothing is dispatched; the request is only logged as an
			// error.
			if (ClothingSelectionService.SelectedCategory == null)
			{
				Debug.LogError("No category selected to select clothing from.");
				return;
			}

			// A null clothing, as from DoClearClothing, dispatches -1; otherwise its position in
			// AvailableClothings is sent, so the third item dispatches 2.
			int clothingIndex = -1;
			if (clothing != null)
			{
				clothingIndex = ClothingSelectionService.AvailableClothings.IndexOf(clothing);
			}
			this.SelectClothingSignal.Dispatch(clothingIndex);
		}

		private void OnSelectedClothingChanged()
		{
			// The signal carries no value, so the selection is read back from the service.
			Context.SelectedClothing = ClothingSelectionService.SelectedClothing;
		}
	}
}
