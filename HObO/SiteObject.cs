/*
 * Holds a well's ID and common name plus a flag choosing which one ToString returns, and builds a
 * geodatabase query filter selecting that well by ID.
 */
using ESRI.ArcGIS.Geodatabase;

namespace HObO
{
	public class SiteObject
	{
		private string wellid;
		private string commonname;
		private bool iswellidobj;

		public SiteObject(string WellID, string CommonName, bool IsWellIDObject)
		{
			wellid = WellID;
			commonname = CommonName;
			iswellidobj = IsWellIDObject;
		}

		public SiteObject()
		{
			wellid = "";
			commonname = "";
			iswellidobj = false;
		}

		/// <summary>
		/// With the flag set, a well with ID W1 shows as W1; otherwise its common name is shown.
		/// </summary>
		public override string ToString()
		{
			if (iswellidobj)
			{
				return this.wellid;
			}
			else
			{
				return this.commonname;
			}
		}

		public string WellID
		{
			get
			{
				return this.wellid;
			}
			set
			{
				this.wellid = value;
			}
		}

		public string CommonName
		{
			get
			{
				return this.commonname;
			}
			set
			{
				this.commonname = value;
			}
		}

		public bool IsWellIDObject
		{
			get
			{
				return this.iswellidobj;
			}
			set
			{
				this.iswellidobj = value;
			}
		}

		//This function builds a query filter for a well site
		public IQueryFilter GetQueryFilter()
		{
			IQueryFilter queryfilter = new QueryFilterClass();
			// Quotes are doubled so an ID like A'1 stays one SQL literal; a null ID becomes an
			// empty match.
			string safeid = this.wellid == null ? "" : this.wellid.Replace("'", "''");
			queryfilter.WhereClause = "WellID = '" + safeid + "'";
			return queryfilter;
		}


	}
}
