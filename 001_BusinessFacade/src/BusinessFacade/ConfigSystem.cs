/*
 * Reads the Config record: GetConfig returns the first one the cursor yields, or null when none is
 * stored, which Enc.IsAuthor treats as unauthorized.
 */
namespace Evmero.Syvitor.BusinessFacade
{
	public class ConfigSystem
	{
		public ConfigSystem()
		{}

		public static Evmero.Syvitor.BusinessRules.Config GetConfig()
		{
			PersistenceLayer.RetrieveCriteria crt = new PersistenceLayer.RetrieveCriteria(typeof(Evmero.Syvitor.BusinessRules.Config));
			PersistenceLayer.ObjectCursor cursor=crt.AsCursor();
			if(cursor.HasObject())
			{
				return (Evmero.Syvitor.BusinessRules.Config)cursor.NextObject();
			}
			else
			{
				return null;
			}
		}
	}
}
