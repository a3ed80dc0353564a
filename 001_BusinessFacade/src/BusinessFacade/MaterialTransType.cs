/*
 * Maps the four material transaction type codes to their display names, either one code at a time
 * or as a Code/Name DataTable for binding.
 */
using System.Collections;
using System.Data;


namespace Evmero.Syvitor.BusinessFacade
{
	/// <summary>
	/// MaterialTransType 的摘要说明。
	/// </summary>
	public class MaterialTransType	{
		public const string RECEIVETICKET="RT";
		public const string INSTRUCTIONTICKET="ST";
		public const string RETURNTICKET="RE";
		public const string OVERTAKE="OT";
		public static Hashtable ht;

		private MaterialTransType() {}

		public static string GetTypeName(string code) {
			// The table is filled in a local first and only then assigned to ht, so no caller sees
			// it half built.
			if(ht==null) {
				Hashtable t=new Hashtable();
				t.Add(RECEIVETICKET,"物料入库");
				t.Add(INSTRUCTIONTICKET,"生产领料");
				t.Add(RETURNTICKET,"材料退库");
				t.Add(OVERTAKE,"生产超领");
				ht=t;
			}
			// An unknown code gives Convert.ToString(null), which is an empty string; a null code
			// makes the Hashtable lookup throw.
			return System.Convert.ToString(ht[code]);
		}

		public static DataTable GetMaterialTransType() {
			DataTable dt=new DataTable();
			DataColumn code=new DataColumn("Code",typeof(string));
			DataColumn name=new DataColumn("Name",typeof(string));
			dt.Columns.Add(code);
			dt.Columns.Add(name);

			// Rows are added in the order RT, ST, OT, RE, using the same names as GetTypeName.
			DataRow dr=dt.NewRow();
			dr[0]=RECEIVETICKET;
			dr[1]="物料入库";
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr[0]=INSTRUCTIONTICKET;
			dr[1]="生产领料";
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr[0]=OVERTAKE;
			dr[1]="生产超领";
			dt.Rows.Add(dr);
			dr=dt.NewRow();
			dr[0]=RETURNTICKET;
			dr[1]="材料退库";
			dt.Rows.Add(dr);
			return dt;
		}
	}
}
