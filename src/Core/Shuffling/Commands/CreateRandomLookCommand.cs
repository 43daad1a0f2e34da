/*
 * Builds a LookContext from a fresh random clothing combination and the current tuck setting. The
 * result goes to the callback that was dispatched with CreateRandomLookSignal.
 */
using System;
using strange.extensions.command.impl;
using Belterex.Catalog.Core.Looks;
using Belterex.Catalog.Core.Shuffling.Logic;
using Belterex.Catalog.Core.Tuck.Models;

namespace Belterex.Catalog.Core.Shuffling.Commands {
	public class CreateRandomLookCommand : Command {
		[Inject] public Action<LookContext> Callback { get; set; }

		[Inject] public RandomShuffleService ShuffleService { get; set; }

		[Inject] public TuckModel TuckModel { get; set; }

		public override void Execute() {
			LookContext lookContext = new LookContext(this.ShuffleService.GetRandomCombination(), this.TuckModel.IsTuckEnabled);
			this.Callback(lookContext);
		}
	}
}
