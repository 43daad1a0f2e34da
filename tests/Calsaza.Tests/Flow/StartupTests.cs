/*
 * Starts the program without a database config and checks three things: the application module
 * loads, the stage bridge is added, and the missing config is the only error. The clothing
 * database module never loads.
 */
using System.Linq;
using Xunit;

namespace Belterex.Catalog.Tests.Flow {
	public class StartupTests {
		[Fact]
		public void WithoutDatabaseConfigOnlyTheErrorIsLogged() {
			using (var run = new ProgramRun()) {
				run.RunUntil(() => run.Errors.Any());
				// Thirty more frames after the first error give any later error or module load
				// time to appear.
				run.RunFrames(30);

				Assert.Contains("Module loaded: ApplicationModule", run.Log);
				Assert.Contains("Bridge added: StageStartupBridge", run.Log);
				Assert.Equal(new[] { "[Error] No database config found in streaming assets, can't load remote database" },
						run.Errors);
				Assert.DoesNotContain("Module loaded: ClothingDatabaseModule", run.Log);
			}
		}
	}
}
