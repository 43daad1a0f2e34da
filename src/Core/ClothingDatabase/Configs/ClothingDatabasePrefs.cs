/*
 * Keeps a stage flag in PlayerPrefs as 1 or 0 under StageFlagKey; UseStage reads it back, giving
 * false when nothing was stored.
 */
using UnityEngine;

namespace Belterex.Catalog.Core.ClothingDatabase.Configs
{
	public static class ClothingDatabasePrefs
	{
		public const string StageFlagKey = "Database.UseStage";

		public static bool UseStage
		{
			get { return PlayerPrefs.GetInt(StageFlagKey, 0) == 1; }
		}
		
		public static void SetStageFlag(bool isStageEnabled)
		{
			PlayerPrefs.SetInt(StageFlagKey, isStageEnabled ? 1 : 0);
		}
	}
}
