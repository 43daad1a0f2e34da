// The host's part of the first scene: the engine would load it with the module system's root
// context view, configured with the bridges and configs that no code loads, and the scene objects
// that code finds by type.
using Belterex.Catalog.Calsaza.Application.Bridges;
using Belterex.Catalog.Calsaza.Application.Configs;
using Belterex.Catalog.Calsaza.Application.Diagnostics;
using Belterex.Catalog.Calsaza.ClothingDatabase.Diagnostics;
using Belterex.Catalog.Calsaza.Designer.Configs;
using Belterex.Catalog.Calsaza.Input;
using Belterex.Catalog.Calsaza.LookEditor.Diagnostics;
using Belterex.Catalog.Core.ClothingCategories.Configs;
using Belterex.Catalog.Core.Clothings.Configs;
using Belterex.Catalog.Core.Errors.Configs;
using Belterex.Catalog.Core.LookShot.Configs;
using Belterex.Catalog.Core.Sharing.Configs;
using Belterex.Catalog.Core.Shuffling.Configs;
using Belterex.Catalog.Core.Shuffling.Logic;
using Belterex.Catalog.Core.Thumbnails.Scripts.Configs;
using Slash.Unity.StrangeIoC.Modules;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Belterex.Catalog.Host {
	public static class RootScene {
		/// <summary>
		/// Builds the root scene; the root context starts on the next frame.
		/// </summary>
		public static ModuleContextView Build() {
			var lookRenderTexture = new RenderTexture(1024, 1024, 24) { name = "LookRenderTexture" };

			var settingsObject = new GameObject("ApplicationSettings");
			settingsObject.AddComponent<ApplicationSettingsHolder>().DesignerSettings = new DesignerModule.Settings {
				SharingSettings = new SharingModule.Settings { EditingLookRenderTexture = lookRenderTexture },
				StartWithSlideshow = System.Environment.GetEnvironmentVariable("CALSAZA_SLIDESHOW") == "1",
			};
			var input = new GameObject("Input").AddComponent<ApplicationInputModule>();
			input.Raycaster = new GameObject("EventSystem").AddComponent<EventSystem>().RaycastAll;

			var root = new GameObject("Root").AddComponent<ModuleContextView>();
			root.Bridges.Add(typeof(ApplicationEntryBridge));
			root.Configs.Add(new ClothingConfig());
			root.Configs.Add(new ClothingCategoryConfig());
			root.Configs.Add(new ErrorsConfig { CameraRig = new GameObject("CameraRig").transform });
			root.Configs.Add(new ThumbnailsConfig { RenderTexture = lookRenderTexture });
			root.Configs.Add(new LookShotConfig());
			root.Configs.Add(new ShufflingModule(new RandomShuffleService.Settings()));

			new GameObject("DebugConsole").AddComponent<ApplicationLunarActions>();
			// The other debug-console actions sit in the scenes of the modules that bind what they use.
			ModuleContext.SceneObjects["Designer"] = new[] { typeof(DatabaseLunarActions) };
			ModuleContext.SceneObjects["LookEditor"] = new[] { typeof(LookEditorLunarActions) };
			return root;
		}
	}
}
