/*
 * Builds the category and clothing contexts once the injected database has finished loading.
 * Execute retains the command and passes success and error callbacks to the database's Init,
 * together with the progress callbacks from the signal parameters. On success, the category tree
 * is walked recursively into contexts keyed by slash-joined paths. Clothings are then registered
 * in two passes: main clothings first, then variants linked to their main clothing's context. Each
 * category's sub-category flag is set, the categories-initialized and database-initialized signals
 * are dispatched in that order, and the command is released. On error, the exception is logged and
 * reported, the initialized signal is dispatched only when ContinueOnDatabaseError is set, and the
 * command is released.
 */
using System.Linq;
using strange.extensions.command.impl;
using UnityEngine;
using Belterex.Catalog.Core.ClothingCategories.Contexts;
using Belterex.Catalog.Core.ClothingCategories.Data;
using Belterex.Catalog.Core.ClothingCategories.Services;
using Belterex.Catalog.Core.ClothingCategories.Signals;
using Belterex.Catalog.Core.Clothings.Contexts;
using Belterex.Catalog.Core.Clothings.Data;
using Belterex.Catalog.Core.Clothings.Services;
using Belterex.Catalog.Core.ClothingDatabase.Services;
using Belterex.Catalog.Core.ClothingDatabase.Signals;

namespace Belterex.Catalog.Core.ClothingDatabase.Commands
{
	public class InitClothingDatabaseCommand : Command
	{
		#region Injected

		[Inject]
		public ClothingCategoryContextService ClothingCategoryContextService { get; set; }

		[Inject]
		public ClothingContextService ClothingContextService { get; set; }

		[Inject]
		public IClothingDatabase ClothingDatabase { get; set; }

		[Inject]
		public InitClothingDatabaseParams Params { get; set; }

		[Inject]
		public ClothingDatabaseInitializedSignal ClothingDatabaseInitializedSignal { get; set; }

		[Inject]
		public ClothingCategoriesInitializedSignal ClothingCategoriesInitializedSignal { get; set; }

		#endregion

		#region Public methods

		public override void Execute()
		{
			// Keeps the command alive after Execute returns, because Init completes later through
			// a callback; each callback path ends with Release.
			this.Retain();
			
			this.ClothingDatabase.Init(() => this.OnDatabaseInitialized(),
				exception => this.OnDatabaseInitError(exception), Params.InitializationStarted, Params.ClothingLoaded);
		}

		#endregion

		#region Private methods

		private void AddClothingCategory(string identifier, ClothingCategoryNode categoryNode,
			ClothingCategoryContext parentCategory)
		{
			ClothingCategory categoryDefinition = categoryNode.Category;
			ClothingCategoryContext categoryContext = new ClothingCategoryContext
			{
				Identifier = identifier,
				ParentCategory = parentCategory,
				Config = categoryDefinition,
			};
			// Registers the parent before recursing, so each child's ParentCategory points at a
			// context that is already stored.
			this.ClothingCategoryContextService.SetContext(identifier, categoryContext);
			if (categoryNode.ChildNodes != null)
			{
				foreach (ClothingCategoryNode childCategoryNode in categoryNode.ChildNodes)
				{
					// Child identifiers extend the parent's path, so a child "shirts" under "tops"
					// is stored as "tops/shirts"; a clothing's Category must hold that full path
					// to be found later.
					this.AddClothingCategory($"{identifier}/{childCategoryNode.Category.Identifier}", childCategoryNode,
						categoryContext);
				}
			}
		}

		private static void ConfigureFromCategory(ClothingContext clothingContext,
			ClothingCategoryContext categoryContext)
		{
			// A missing category context leaves both wear flags false rather than failing.
			ClothingCategory category = categoryContext == null ? null : categoryContext.Config;

			clothingContext.IsTopWear = category != null && category.IsTopWear;
			clothingContext.IsLegWear = category != null && category.IsLegWear;
		}

		private void OnDatabaseInitError(System.Exception exception)
		{
			Debug.LogErrorFormat("Error initializing database: {0}", exception);
			
			this.Params.InitializationFailed?.Invoke(exception);
			// With this flag set, listeners of the initialized signal run even though no contexts
			// were built; the categories-initialized signal is not sent on this path.
			if (this.Params.ContinueOnDatabaseError)
			{
				this.ClothingDatabaseInitializedSignal.Dispatch();
			}
			
			this.Release();
		}

		private void OnDatabaseInitialized()
		{
			// Create categories
			ClothingCategoryNode rootCategoryNode = this.ClothingDatabase.ClothingCategoryTree;
			// An empty or absent tree only logs a warning; clothings are still registered, each
			// with a null category.
			if (rootCategoryNode != null && rootCategoryNode.ChildNodes != null)
			{
				foreach (ClothingCategoryNode categoryNode in rootCategoryNode.ChildNodes)
				{
					this.AddClothingCategory(categoryNode.Category.Identifier, categoryNode, null);
				}
			}
			else
			{
				Debug.LogWarning("No clothing categories defined in database");
			}

			// Create contexts for clothings
			int clothingId = 1;
			
			// First, create all normal clothings
			foreach (Clothing clothing in this.ClothingDatabase.Clothings)
			{
				if (string.IsNullOrEmpty(clothing.Identifier))
				{
					Debug.LogWarningFormat("No identifier for clothing, skipping it");
					continue;
				}

				// A clothing counts as a variant only when its MainClothing resolves to an
				// existing clothing; otherwise it is treated as a main clothing here.
				Clothing mainClothing = this.ClothingDatabase.FindClothing(clothing.MainClothing);
				if (mainClothing != null)
				{
					// Skip all variants in first iteration
					continue;
				}

				if (string.IsNullOrEmpty(clothing.Category))
				{
					Debug.LogWarningFormat(
						"No category identifier set for clothing '{0}', skipping it", clothing.Identifier);
					continue;
				}

				ClothingCategoryContext categoryContext = this.ClothingCategoryContextService.GetContext(clothing.Category);
				// Only a warning: the clothing is still registered, with a null Category.
				if (categoryContext == null)
				{
					Debug.LogWarningFormat("No category found for clothing '{0}' (Category Identifier: '{1}')",
						clothing.Identifier, clothing.Category);
				}
				
				ClothingContext clothingContext = new ClothingContext(clothing.MetaData)
				{
					Id = clothingId, Config = clothing, Category = categoryContext
				};
				ConfigureFromCategory(clothingContext, categoryContext);
				
				this.ClothingContextService.SetContext(clothing.Identifier, clothingContext);
				clothingId++;
			}
			
			// Second, create all clothings which have a main clothing
			foreach (Clothing clothing in this.ClothingDatabase.Clothings)
			{
				// Variants whose main clothing was skipped or never found are logged and dropped
				// here; those without identifier were logged in the first pass.
				if (string.IsNullOrEmpty(clothing.MainClothing) || string.IsNullOrEmpty(clothing.Identifier))
				{
					continue;
				}

				// Only main clothings registered in the first pass, or variants registered earlier
				// in this loop, can be found here.
				ClothingContext mainClothingContext = this.ClothingContextService.GetContext(clothing.MainClothing);
				if (mainClothingContext == null)
				{
					Debug.LogWarningFormat("No main clothing '{0}' found for clothing variant '{1}'", clothing.MainClothing,
						clothing.Identifier);
					continue;
				}
				if (mainClothingContext.MainClothing != null)
				{
					// Nested chains are flattened by one level; for A→B→C, if B was already
					// registered with main C, A is linked to C. If A comes before B in the list, B
					// is not found yet, and A is skipped at the check above.
					Debug.LogWarningFormat("Main clothing '{0}' has a main clothing itself '{1}', this is not supported and will lead to errors", mainClothingContext.Identifier, mainClothingContext.MainClothing.Identifier);
					mainClothingContext = mainClothingContext.MainClothing;
				}

				// A variant always takes its main clothing's category, ignoring its own Category
				// field.
				ClothingCategoryContext categoryContext = mainClothingContext.Category;
				ClothingContext clothingContext = new ClothingContext(clothing.MetaData)
				{
					Id = clothingId,
					Config = clothing,
					MainClothing = mainClothingContext,
					Category = categoryContext
				};
				ConfigureFromCategory(clothingContext, categoryContext);

				this.ClothingContextService.SetContext(clothing.Identifier, clothingContext);

				clothingId++;
			}
			
			// Check if categories have sub categories
			foreach (ClothingCategoryContext category in this.ClothingCategoryContextService.Contexts)
			{
				// A category has sub-categories when some other context names it as
				// ParentCategory; every context is compared against all contexts.
				category.HasSubCategories =
					this.ClothingCategoryContextService.Contexts.Any(existingCategory =>
						existingCategory.ParentCategory == category);
			}

			this.ClothingCategoriesInitializedSignal.Dispatch();
			this.ClothingDatabaseInitializedSignal.Dispatch();
			this.Release();
		}

		#endregion
	}
}
