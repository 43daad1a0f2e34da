/*
 * Holds the data-bound state for the look action panel: the look being edited and the list of
 * saved looks to choose from. User actions come in through the public Do methods, and each raises
 * its matching event; a mediator subscribes to these events and turns them into application
 * signals, so the context holds no action logic of its own.
 */
using System;
using Slash.Unity.DataBind.Core.Data;
using Belterex.Catalog.Core.Looks;
using Context = Slash.Unity.DataBind.Core.Data.Context;

namespace Belterex.Catalog.Core.LookEditor.Views {
	public class LookActionsContext : Context {
		private readonly Property<LookContext> lookProperty = new Property<LookContext>();

		/// <summary>
		/// The list starts as an empty collection, so Looks is not null before the mediator fills
		/// it. The mediator clears and refills whatever instance it reads through Looks.
		/// </summary>
		private readonly Property<Collection<LookContext>> looksProperty =
				new Property<Collection<LookContext>>(new Collection<LookContext>());

		public LookContext Look {
			get { return this.lookProperty.Value; }
			set { this.lookProperty.Value = value; }
		}

		public Collection<LookContext> Looks {
			get { return this.looksProperty.Value; }
			set { this.looksProperty.Value = value; }
		}

		public event Action LikeLook;

		public event Action<LookContext> LoadLook;

		public event Action SaveLook;

		public event Action ShareLook;

		public void DoLikeLook() {
			this.OnLikeLook();
		}

		public void DoLoadLook(LookContext look) {
			this.OnLoadLook(look);
		}

		public void DoSaveLook() {
			this.OnSaveLook();
		}

		public void DoShareLook() {
			this.OnShareLook();
		}

		private void OnLikeLook() {
			var handler = this.LikeLook;
			if (handler != null) handler();
		}

		private void OnLoadLook(LookContext look) {
			var handler = this.LoadLook;
			if (handler != null) handler(look);
		}

		private void OnSaveLook() {
			var handler = this.SaveLook;
			if (handler != null) handler();
		}

		private void OnShareLook() {
			var handler = this.ShareLook;
			if (handler != null) handler();
		}
	}
}
