/*
 * Mirrors the clothing list of the look being edited between the local ClothingSelectionService
 * and the networked LookEditorNetworkState, as a list of clothing identifiers. Local changes
 * overwrite the state's list: the edited look being replaced, its clothings changing, or one
 * garment being added or removed. Remote list changes rebuild a local LookContext from the ids and
 * announce it through EditingLookChangedSignal. InitLocal and InitRemote seed one side from the
 * other. The Register and Unregister pairs attach and detach the listeners on the signals and on
 * the state's event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Slash.Unity.DataBind.Core.Data;
using UnityEngine.Networking;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Looks.Signals;
using Belterex.Catalog.Core.Looks.Services;
using Belterex.Catalog.Core.Network.Views;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.LookEditor.Network
{
	/// <summary>
	/// Keeps the network state in sync with the local state.
	/// </summary>
	public class LookEditorNetworkMediator : BaseNetworkMediator<LookEditorNetworkView, LookEditorNetworkState>
	{
		[Inject]
		public ClothingAddedSignal ClothingAddedSignal { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public ClothingRemovedSignal ClothingRemovedSignal { get; set; }

		[Inject]
		public ClothingsChangedSignal ClothingsChangedSignal { get; set; }

		[Inject]
		public ClothingSelectionService ClothingSelectionService { get; set; }

		[Inject]
		public EditingLookChangedSignal EditingLookChangedSignal { get; set; }

		[Inject]
		public TuckModel TuckModel { get; set; }

		protected override void InitLocal(LookEditorNetworkState state)
		{
			UpdateLocalClothings(state.Clothings);
		}

		protected override void InitRemote(LookEditorNetworkState state)
		{
			// With no selected look, the state list is simply cleared.
			Collection<ClothingContext> clothings = this.ClothingSelectionService.Look == null ? null : this.ClothingSelectionService.Look.Clothings;
			UpdateRemoteClothings(state, clothings);
		}

		protected override void RegisterLocal()
		{
			EditingLookChangedSignal.AddListener(OnEditingLookChanged);
			ClothingsChangedSignal.AddListener(OnLocalClothingsChanged);
			ClothingAddedSignal.AddListener(OnLocalClothingAddedOrRemoved);
			ClothingRemovedSignal.AddListener(OnLocalClothingAddedOrRemoved);
		}

		protected override void RegisterState(LookEditorNetworkState state)
		{
			state.ClothingsChanged += OnRemoteClothingsChanged;
		}

		protected override void UnregisterLocal()
		{
			EditingLookChangedSignal.RemoveListener(OnEditingLookChanged);
			ClothingsChangedSignal.RemoveListener(OnLocalClothingsChanged);
			ClothingAddedSignal.RemoveListener(OnLocalClothingAddedOrRemoved);
			ClothingRemovedSignal.RemoveListener(OnLocalClothingAddedOrRemoved);
		}

		protected override void UnregisterState(LookEditorNetworkState state)
		{
			state.ClothingsChanged -= OnRemoteClothingsChanged;
		}

		private void OnEditingLookChanged(LookContext newEditingLook)
		{
			// Only a state with authority publishes a swapped look; the other local handlers write
			// without this check.
			if (!this.State.hasAuthority)
			{
				return;
			}
			UpdateRemoteClothings(this.State, newEditingLook == null ? null : newEditingLook.Clothings);
		}

		private void OnLocalClothingsChanged()
		{
			Collection<ClothingContext> clothings = this.ClothingSelectionService.Look == null ? null : this.ClothingSelectionService.Look.Clothings;
			UpdateRemoteClothings(this.State, clothings);
		}

		/// <summary>
		/// Garments added to or removed from the look one by one (the designer's way of dressing).
		/// </summary>
		private void OnLocalClothingAddedOrRemoved(LookContext look, ClothingContext clothing)
		{
			// Uses the look passed with the signal, not the currently selected look.
			UpdateRemoteClothings(this.State, look.Clothings);
		}

		private void OnRemoteClothingsChanged(IEnumerable<string> clothingIds)
		{
			UpdateLocalClothings(clothingIds);
		}

		/// <summary>
		/// Resolves each id through ClothingContextService, then makes a look of them the selected
		/// look and announces it.
		/// </summary>
		private void UpdateLocalClothings(IEnumerable<string> clothingIds)
		{
			Collection<ClothingContext> clothings = new Collection<ClothingContext>();
			foreach (string clothingId in clothingIds)
			{
				clothings.Add(this.ClothingContextService.GetContext(clothingId));
			}
			// The tuck setting is read at rebuild time, and a new LookContext replaces the
			// selected one instead of editing it.
			this.ClothingSelectionService.Look = new LookContext(clothings, this.TuckModel.IsTuckEnabled);
			// This dispatch also reaches OnEditingLookChanged above, which writes the list back
			// into the state when it has authority.
			this.EditingLookChangedSignal.Dispatch(this.ClothingSelectionService.Look);
		}

		private void UpdateRemoteClothings(LookEditorNetworkState state, IEnumerable<ClothingContext> clothings)
		{
			// Rewrites the whole list on every change: a look holding ids a and b becomes one
			// Clear and two Adds, and a null look leaves the list empty.
			state.Clothings.Clear();
			if (clothings == null)
			{
				return;
			}
			foreach (string clothingId in clothings.Select(clothingContext => clothingContext.Identifier))
			{
				state.Clothings.Add(clothingId);
			}
		}
	}
}
