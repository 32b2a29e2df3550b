/*
 * Downloads groundwater sites and water levels from the USGS NWIS web service, or reads them from
 * a local XML file, and writes them into geodatabase feature classes and tables. GetSites splits
 * the study area's bounding box into latitude/longitude tiles and fetches one XML site list per
 * tile. It keeps only sites that have a nonzero water-level count and fall inside the study-area
 * shapes. GetWL then walks the stored sites and fetches each one's level history as text into the
 * water-level table. ImportNWISWebXML applies similar rules to a file, and accepts water-level
 * elements only for sites imported earlier in that same file. The two public methods catch their
 * failures, report them by message box or HObODebug, and return false.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Xml;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geometry;

namespace HObO
{
	public class HObOGetNWISData
	{
		/// <summary>
		/// The trace listener of the last instance, which holds the temp trace file open.
		/// </summary>
		private static TextWriterTraceListener tracelistener;

		/// <summary>
		/// Every new instance creates the temp trace file again, replacing its contents. The
		/// previous instance's listener is removed and closed first, so the file is free.
		/// </summary>
		public HObOGetNWISData()
		{
			if (tracelistener != null)
			{
				System.Diagnostics.Trace.Listeners.Remove(tracelistener);
				tracelistener.Close();
			}
			System.IO.Stream tracerlog = System.IO.File.Create(Path.GetTempPath() + "GETNWISDataTrace.txt");
			TextWriterTraceListener txt = new System.Diagnostics.TextWriterTraceListener(tracerlog);
			System.Diagnostics.Trace.Listeners.Add(txt);
			tracelistener = txt;
			// AutoFlush writes each trace line to the file as soon as it is written, so the log
			// can be read while a run is still going.
			Trace.AutoFlush = true;
			System.Diagnostics.Trace.WriteLine("Trace started on " + System.DateTime.Now.ToString());
		}

		public bool GetSites(IFeatureClass studyareafc, IFeatureClass newsitesfc, frmInfo infoform)
		{
			try
			{
				IGeoDataset gd;
				IPoint pt;
				double lry, ulx;
				double uly, lrx;

				// The cast requires the feature class to support IGeoDataset; its extent gives the
				// bounding box for the queries.
				gd = (IGeoDataset)studyareafc;

				//get extents of study area
				pt = gd.Extent.LowerLeft;
				lry = pt.Y;
				ulx = pt.X;
				pt = gd.Extent.UpperRight;
				lrx = pt.X;
				uly = pt.Y;
				// Longitudes are negated so that western-hemisphere values become positive and
				// west (taken from the lower-left corner) is larger than east. mkqueryarray's
				// width test and column stepping rely on this; for example X −81.2 to −80.3
				// becomes east 80.3 and west 81.2.
				lrx *= -1;
				ulx *= -1;

				//convert extents to queries
				ArrayList queryarray = mkqueryarray(uly, lry, lrx, ulx);

				// The bag of all study-area shapes is the real test area: a downloaded site inside
				// the box but outside every shape is dropped by addSite.
				IGeometryCollection allstudygeoms = this.getallgeoms(studyareafc);
				IRelationalOperator ro = (IRelationalOperator)allstudygeoms;

				// Create the web request  
				WebClient client = new WebClient();

				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				// With no resolver, external DTDs or entities referenced by the downloaded XML are
				// not fetched.
				xmlDoc.XmlResolver = null;

				// One timestamp is taken for the whole run, so every site from this call gets the
				// same SourceDateTime.
				DateTime sourcetime = DateTime.Now;

				for (int i=1;i<=queryarray.Count;i++)
				{
					//download and parse the xml
					infoform.infotext("Getting wells from the web for tile " + i.ToString() + " out of " + queryarray.Count.ToString());
					
					// Load replaces the previous tile's content, so one document is reused for
					// every tile.
					using (Stream xmlstream = client.OpenRead((string)queryarray[i-1]))
						xmlDoc.Load(xmlstream);
				
					XmlElement root = xmlDoc.DocumentElement;
					// A root with no children makes this null, and the exception that follows ends
					// the run through the general catch.
					XmlNode node0 = root.ChildNodes.Item(0);

					//check to see if there is an error preventing site data from downloads
					if (node0.Name.CompareTo("error") == 0)
					{
						infoform.infotext("No sites in this tile.");
					}
					else
					{
						infoform.infotext("Found " + root.ChildNodes.Count + " wells.  Processing data. (" + i.ToString() + " of " + queryarray.Count.ToString() + ")");
						for (int j=0;j<root.ChildNodes.Count;j++)
							addSite(root.ChildNodes.Item(j), newsitesfc, ro, sourcetime);

					}
				}
				return true;
			}
			catch (System.Net.WebException wex)
			{
				// A network failure is shown to the user rather than logged, and sites stored from
				// earlier tiles are not removed.
				MessageBox.Show(wex.Message, "Connection error", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			catch (System.Exception ex)
			{
				HObODebug hobodbg = new HObODebug();
				hobodbg.WriteError(ex.Message + "\n" + ex.StackTrace);
				return false;
			}
		}

		private bool populatewls(System.Collections.ArrayList wlarray, ITable wltable, DateTime sourcetime)
		{
			try
			{
				int uidfield, wellidfield, wldatefield, bsefield, dtbwfield, wlstssfield, srccfield, srcdtfield;
				// Field indexes are looked up once by name, outside the row loop.
				uidfield = wltable.FindField("UID");
				wellidfield = wltable.FindField("WellID");
				wldatefield = wltable.FindField("DateTime");
				bsefield = wltable.FindField("WLALT");
				dtbwfield = wltable.FindField("WLDepth");
				wlstssfield = wltable.FindField("WLStat");
				srccfield = wltable.FindField("DataSource");
				srcdtfield = wltable.FindField("SourceDateTime");

				for (int i=0;i<wlarray.Count;i++)
				{
					IRow row = wltable.CreateRow();
					HObOWLRecord wlr = (HObOWLRecord) wlarray[i];
					row.set_Value(uidfield, wlr.WLUID);
					row.set_Value(wellidfield, wlr.SiteNumber);
					row.set_Value(wldatefield, wlr.WLDate);
					row.set_Value(bsefield, wlr.WSE);
					row.set_Value(dtbwfield, wlr.DBS);
					// A record with no status character ('\0') gets an empty string rather than
					// the null character.
					row.set_Value(wlstssfield, wlr.WLStat == '\0' ? "" : wlr.WLStat.ToString());
					row.set_Value(srccfield, "NWISW");
					row.set_Value(srcdtfield, sourcetime);
					// Each row is stored as soon as it is made, so a failure part-way leaves the
					// earlier rows in the table; this method does not remove them.
					row.Store();
				}
				return true;
			} 
			catch (System.Exception ex)
			{
				HObODebug hobodbg = new HObODebug();
				hobodbg.WriteError(ex.Message + "\n" + ex.StackTrace);
				return false;
			}
		}

		private System.Collections.ArrayList getwlfromsite(string siteid, double wellalt)
		{
			try
			{

				// Create the web request  
				WebClient client = new WebClient();

				// Get a reference to the raw response stream  
				Stream data = client.OpenRead(getWlWebSite(siteid));
				// The whole response is read into memory, and disposing the reader also closes the
				// response stream.
				string dtstring;
				using (StreamReader reader = new StreamReader(data))
					dtstring = reader.ReadToEnd();
				// Every line, whatever it holds, is handed to HObOWLRecord together with the
				// site's altitude, and only records reporting HasData are kept.
				string[]pline = (dtstring).Split('\n');

				ArrayList al = new ArrayList();

				for (int i=0;i<=pline.GetUpperBound(0);i++)
				{
					HObOWLRecord wlr = new HObOWLRecord(pline[i], wellalt);
					if (wlr.HasData)
						al.Add(wlr);
    				} 
				return al;
			}
			catch (System.Exception ex)
			{
				HObODebug hobodbg = new HObODebug();
				hobodbg.WriteError(ex.Message + "\n" + ex.StackTrace);
				// A failed download returns null rather than an empty list, and GetWL skips such
				// sites.
				return null;
			}
		}

		private string getWlWebSite(string siteid)
		{
			string basestr = "http://nwis.waterdata.usgs.gov/nwis/gwlevels?agency_cd=USGS&format=rdb&site_no=";
			// The site number is appended as it is, without URL encoding.
			return basestr + siteid;
		}

		private IGeometryCollection getallgeoms(IFeatureClass fc)
		{
			IGeometryCollection gc = new GeometryBagClass();
			IFeatureCursor fcur = fc.Search(null, false);
			IFeature f = fcur.NextFeature();
			// Type.Missing for the before and after arguments appends each shape at the end of the
			// bag, and ShapeCopy gives the bag its own geometry rather than the cursor's.
			object o = System.Type.Missing;
			while (f != null)
			{
				gc.AddGeometry(f.ShapeCopy, ref o, ref o);
				f = fcur.NextFeature();
			}

			return gc;
		}

		/// <summary>
		/// The coordinates are added to the URL with a decimal point, whatever the culture.
		/// </summary>
		private string getSiteWebSite(double north, double south, double east, double west)
		{
			String str;
			str = "http://waterdata.usgs.gov/nwis/gwsi?nw_longitude_va=" + west.ToString(CultureInfo.InvariantCulture);
			str = str + "&nw_latitude_va=" + north.ToString(CultureInfo.InvariantCulture);
			str = str + "&se_longitude_va=" + east.ToString(CultureInfo.InvariantCulture);
			str = str + "&se_latitude_va=" + south.ToString(CultureInfo.InvariantCulture);
			str = str + "&coordinate_format=decimal_degrees";
			str = str + "&sort_key=site_no&group_key=NONE&format=sitefile_output&sitefile_output_format=xml";
			// The column_name list decides which child elements each site node carries, and
			// addSite maps these same names to fields.
			str = str + "&column_name=agency_cd&column_name=site_no&column_name=station_nm&column_name=lat_va&column_name=long_va&column_name=dec_lat_va&column_name=dec_long_va&column_name=alt_va&column_name=alt_datum_cd&column_name=well_depth_va&column_name=hole_depth_va&column_name=rt_bol&column_name=gw_begin_date&column_name=gw_end_date&column_name=gw_count_nu";
			str = str + "&begin_date=&end_date=&date_format=YYYY-MM-DD&rdb_compression=file";
			str = str + "&list_of_search_criteria=lat_long_bounding_box";
			return str;

		}

		/// <summary>
		/// The feature is created before its values are read, so each early exit has to delete it.
		/// </summary>
		private void addSite(System.Xml.XmlNode sitenode, IFeatureClass outfc, IRelationalOperator reloper, DateTime sourcedt)
		{
			IFeature f = outfc.CreateFeature();
			double x = 0;
			double y = 0;
			int wlcount = 0;
			string fieldname = "";
			int iField;
			// Elements without text are skipped, so an empty value leaves its field unset.
			for (int i=0;i<sitenode.ChildNodes.Count;i++)
			{
				fieldname="";
				System.Xml.XmlNode n = sitenode.ChildNodes.Item(i);
				if (n.HasChildNodes)
				{
					switch (n.Name)
					{
						case "agency_cd":
							fieldname = "Agency";
							break;
						case "site_no":
							fieldname = "SiteID";
							break;
						case "station_nm":
							fieldname = "StationID";
							break;
						case "lat_va":
							fieldname = "Lat";
							break;
						case "long_va":
							fieldname = "Long";
							break;
						case "dec_lat_va":
							fieldname = "DecLat";
							// The decimal coordinates are kept for building the point, as well as
							// being stored in their fields.
							y = Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture);
							break;
						case "dec_long_va":
							fieldname = "DecLong";
							x = Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture);
							break;
						case "alt_va":
							fieldname = "LSAltitude";
							break;
						case "alt_datum_cd":
							fieldname = "LSAltDatum";
							break;
						case "well_depth_va":
							fieldname = "WellDepth";
							break;
						case "hole_depth_va":
							fieldname = "HoleDepth";
							break;
						case "gw_begin_date":
							fieldname = "WLBegin";
							break;
						case "gw_end_date":
							fieldname = "WLEnd";
							break;
						case "gw_count_nu":
							fieldname = "WLCount";
							wlcount = Convert.ToInt32(n.ChildNodes.Item(0).Value);
							// A site with no water levels is dropped at once, before its later
							// elements are read.
							if (wlcount == 0)
							{
								f.Delete();
								return;
							}
							break;
						default:
							fieldname = "";
							break;
					}
					// Element names that the switch does not list get no field and are ignored.
					if (fieldname.Length > 0)
					{
						iField = f.Fields.FindField(fieldname);
						switch (f.Fields.get_Field(iField).Type)
						{
							case esriFieldType.esriFieldTypeString:
								// Text longer than the field is not truncated: the field name is
								// shown in a message box, the field stays unset, and processing
								// goes on.
								if (
									(f.Fields.get_Field(iField).Length) >= 
									(n.ChildNodes.Item(0).Value.Length))
									{
										f.set_Value(iField, n.ChildNodes.Item(0).Value);
									}
								else
								{
									MessageBox.Show(fieldname);
								}
								break;
							case esriFieldType.esriFieldTypeInteger:
								f.set_Value(iField, Convert.ToInt32(n.ChildNodes.Item(0).Value));
								break;
							case esriFieldType.esriFieldTypeDouble:
								f.set_Value(iField, Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture));
								break;
							case esriFieldType.esriFieldTypeDate:
								// Dates go through mkDtString, so partial dates such as a year
								// alone still fill the field; an empty result leaves it unset.
								string dt = mkDtString(n.ChildNodes.Item(0).Value);
								if (dt.Length > 0)
									f.set_Value(iField, DateTime.Parse(dt, CultureInfo.InvariantCulture));
								break;
						}
						
					}
				}
			}
			// This catches sites whose XML has no gw_count_nu element or an empty one, since
			// wlcount then stays 0.
			if (wlcount == 0)
			{
				f.Delete();
				return;
			}
			// A latitude or longitude of exactly 0, which is also what a missing element leaves,
			// counts as no location, and the site is dropped.
			if ((x != 0) && (y != 0))
			{
				IPoint pt = new PointClass();
				pt.X = x;
				pt.Y = y;

				if (reloper.Contains(pt))
				{
					f.Shape = pt;
					// SourceDateTime and DataSource mark the feature as coming from this download.
					f.set_Value(f.Fields.FindField("SourceDateTime"), sourcedt);
					f.set_Value(f.Fields.FindField("DataSource"), "NWISW");
					f.Store();

				}
				else
				{
					f.Delete();
				}
			}
			else
			{
				f.Delete();
			}
		}

		/// <summary>
		/// Turns a date that starts with "YYYY-MM-DD" into M/D/Y text. A zero or missing day or
		/// month becomes 1 ("1995" and "1995-06" are read as "1995-00-00" and "1995-06-00"), and a
		/// zero year gives an empty string, which means the field is not set.
		/// </summary>
		private string mkDtString(string instr)
		{
			string year, day, month, dtstr;

			instr = instr.PadRight(10, '0');
			year = instr.Substring(0,4);
			month = instr.Substring(5,2);
			day = instr.Substring(8,2);
			if (Convert.ToInt32(day)== 0)
				day = "1";
			if (Convert.ToInt32(month)== 0)
				month = "1";
			// For "2001-07-15" this gives "07/15/2001", and for "1995" it gives "1/1/1995";
			// addSite parses the result with the invariant culture, which reads the month first.
			dtstr = month + "/" + day + "/" + year;
			// Non-digit text in any part makes Convert.ToInt32 throw, and nothing here catches it.
			if (Convert.ToInt32(year)== 0)
				dtstr = "";
			return dtstr;
		}

		private ArrayList mkqueryarray(double north, double south, double east, double west)
		{
			double tile;
			ArrayList al = new ArrayList();
			// A box under half a degree tall and at most one degree wide goes out as a single
			// query; anything larger is cut into half-degree columns, and dotile cuts each column
			// into quarter-degree rows.
			if (((north-south) < 0.5) && ((west-east) <= 1.0))
				al.Add(getSiteWebSite(north, south, east, west));
			else
			{
				//half degree columns
				tile = 0.5;
				// For east 80.3 and west 81.2 the columns are 80.3–80.5, 80.5–81.0 and 81.0–81.2;
				// with east 80.7 the first column edge moves up to 81.0.
				int mid = (int) east;
				double columnwest = mid + tile;
				if (columnwest < east)
					columnwest += tile;
				al.AddRange(dotile(north, south, east, columnwest));
				columnwest += tile;
				while (columnwest < west)
				{
					al.AddRange(dotile(north, south, columnwest-tile, columnwest));
					columnwest += tile;
				}
				// The last column ends exactly at the box's west edge rather than at the next
				// half-degree line.
				al.AddRange(dotile(north, south, (columnwest-tile), west));
			}
			return al;
		}
		private ArrayList dotile(double north, double south, double east, double west)
		{
			ArrayList al = new ArrayList();
			double tile;
			//loop for north south decomposing
			//decompose by north
			tile = .25;
			// Rows are a quarter degree tall and start from the whole degree below the south edge.
			// With south 35.1, the first row runs 35.1 to 35.25; with south 35.6, 35.6 to 35.75.
			int mid = (int) south;
			double rowsouth = mid + tile;
			while (rowsouth < south)
				rowsouth += tile;
			al.Add(getSiteWebSite(rowsouth, south, east, west));
			rowsouth += tile;
			while (rowsouth < north)
			{
				al.Add(getSiteWebSite(rowsouth,rowsouth-tile, east, west));
				rowsouth += tile;
			}
			// The last row is trimmed to the north edge, so each column yields at least two
			// queries, even one shorter than a quarter degree.
			al.Add(getSiteWebSite(north,rowsouth-tile, east, west));
			return al;
		}

		public bool GetWL(IFeatureClass sitesfc, ITable wltable, frmInfo infoform)
		{
			try
			{
				// The total counts every site, while wellcounter only advances for sites that have
				// an altitude, so the progress text can end below the total.
				int totalwells = sitesfc.FeatureCount(null);

				IFeatureCursor fc = sitesfc.Search(null, false);
				IFeature f = fc.NextFeature();

				int siteidfield = sitesfc.FindField("SiteID");
				int altfield = sitesfc.FindField("LSAltitude");

									
				int wellcounter = 1;
				while (f != null)
				{
					infoform.infotext("Getting water levels from the web for site " + wellcounter + " of " + totalwells);
					Trace.WriteLine( f.get_Value(siteidfield) + " = " + f.get_Value(altfield));

					// Only sites with an LSAltitude value are queried, since that altitude is
					// passed to each HObOWLRecord; the cast below needs the stored value to be a
					// double.
					if (f.get_Value(altfield).ToString().Length > 0)
					{
						ArrayList wlarray = getwlfromsite(f.get_Value(siteidfield).ToString(), (double)f.get_Value(altfield));
						// The timestamp is taken per site, after its download, unlike GetSites,
						// which uses one timestamp for the whole run.
						DateTime sourcedt = DateTime.Now;
						// A site whose levels could not be fetched (null, already logged) is
						// skipped, and the run goes on with the next site.
						if ((wlarray != null) && !populatewls(wlarray, wltable, sourcedt))
							return false;
						wellcounter++;
					}
					f = fc.NextFeature();
				}
				return true;
			}
			catch (System.Exception ex)
			{
				HObODebug hobodbg = new HObODebug();
				hobodbg.WriteError(ex.Message + "\n" + ex.StackTrace);
				return false;
			}
		}

		/// <summary>
		/// Returns false and deletes the row it created when the WellID is not among the imported
		/// sites.
		/// </summary>
		private bool addImportWL(System.Xml.XmlNode wlnode, ITable wltable, ArrayList sitelist)
		{
			// Every child element's name is used directly as a field name, so the file's element
			// names must match the table's fields.
			IRow row = wltable.CreateRow();
			int iField;
			string fieldname = "";
			for (int i=0;i<wlnode.ChildNodes.Count;i++)
			{
				System.Xml.XmlNode n = wlnode.ChildNodes.Item(i);
				fieldname = n.Name;
				if (fieldname.Length > 0)
				{
					// sitelist holds only the IDs returned for Site elements read earlier in the
					// file, so a WL element must come after its site; values set before the WellID
					// element are discarded with the row.
					if ((fieldname == "WellID") && (!sitelist.Contains(n.ChildNodes.Item(0).Value)))
					{
						row.Delete();
						return false;
					}
					else
					{
						iField = row.Fields.FindField(fieldname);
						switch (row.Fields.get_Field(iField).Type)
						{
							case esriFieldType.esriFieldTypeString:
								if (
									(row.Fields.get_Field(iField).Length) >= 
									(n.ChildNodes.Item(0).Value.Length))
								{
									row.set_Value(iField, n.ChildNodes.Item(0).Value);
								}
								else
								{
									MessageBox.Show(fieldname);
								}
								break;
							case esriFieldType.esriFieldTypeInteger:
								row.set_Value(iField, Convert.ToInt32(n.ChildNodes.Item(0).Value));
								break;
							case esriFieldType.esriFieldTypeDouble:
								row.set_Value(iField, Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture));
								break;
							case esriFieldType.esriFieldTypeDate:
								// Dates here are read with Convert.ToDateTime in the current
								// culture, whereas site dates go through convertNWISDate.
								row.set_Value(iField, Convert.ToDateTime(n.ChildNodes.Item(0).Value));
								break;
						}
					}
				}
			}
			row.Store();
			return true;
		}

		private string addImportSite(System.Xml.XmlNode sitenode, IFeatureClass outfc, IRelationalOperator reloper)
		{
			IFeature f = outfc.CreateFeature();
			double x = 0;
			double y = 0;
			int wlcount = 0;
			string siteID = "";
			string fieldname = "";
			int iField;
			for (int i=0;i<sitenode.ChildNodes.Count;i++)
			{
				System.Xml.XmlNode n = sitenode.ChildNodes.Item(i);
				fieldname = n.Name;
				if (n.HasChildNodes)
				{
					// These cases only capture the values needed for the point, the return value
					// and the count test; every element, these included, is then stored in the
					// field of the same name.
					switch (fieldname)
					{
						case "DecLat":
							y = Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture);
							break;
						case "SiteID":
							siteID = n.ChildNodes.Item(0).Value;
							break;
						case "DecLong":
							x = Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture);
							break;
						case "WLCount":
							wlcount = Convert.ToInt32(n.ChildNodes.Item(0).Value);
							if (wlcount == 0)
							{
								f.Delete();
								// An empty string is returned for every rejected site, and
								// ImportNWISWebXML still adds it to its site list.
								return "";
							}
							break;
						default:
							break;
					}
					if (fieldname.Length > 0)
					{
						iField = f.Fields.FindField(fieldname);
						switch (f.Fields.get_Field(iField).Type)
						{
							case esriFieldType.esriFieldTypeString:
								if (
									(f.Fields.get_Field(iField).Length) >= 
									(n.ChildNodes.Item(0).Value.Length))
								{
									f.set_Value(iField, n.ChildNodes.Item(0).Value);
								}
								else
								{
									MessageBox.Show(fieldname);
								}
								break;
							case esriFieldType.esriFieldTypeInteger:
								f.set_Value(iField, Convert.ToInt32(n.ChildNodes.Item(0).Value));
								break;
							case esriFieldType.esriFieldTypeDouble:
								f.set_Value(iField, Convert.ToDouble(n.ChildNodes.Item(0).Value, CultureInfo.InvariantCulture));
								break;
							case esriFieldType.esriFieldTypeDate:
								f.set_Value(iField, convertNWISDate(n.ChildNodes.Item(0).Value));
								break;
						}
					}
				}
			}
			if (wlcount == 0)
			{
				f.Delete();
				return "";
			}
			if ((x != 0) && (y != 0))
			{
				IPoint pt = new PointClass();
				pt.X = x;
				pt.Y = y;

				// Unlike addSite, no SourceDateTime or DataSource values are set here; those
				// fields are filled only if the file has elements with those names.
				if (reloper.Contains(pt))
				{
					f.Shape = pt;
					f.Store();
					// The returned ID is what lets later WL elements for this site be accepted.
					return siteID;
				}
				else
				{
					f.Delete();
					return "";
				}
			}
			else
			{
				f.Delete();
				return "";
			}
		}
		
		private DateTime convertNWISDate(string indate)
		{
			try
			{
				// Full dates are parsed in the current culture; only a FormatException falls
				// through to the piece-by-piece repair.
				return Convert.ToDateTime(indate);
			} 
			catch (System.FormatException)
			{
				// The two dashes added make a missing month or day an empty piece, which is
				// replaced below like an unparseable one.
				string[] datepieces = (indate + "--").Split('-');
				int tmpyr, tmpmo, tmpda;
				try
				{
					tmpyr = Convert.ToInt32(datepieces[0]);
				} 
				catch(System.FormatException)
				{
					tmpyr = 1600;
				}
				// For example, "1995-06" splits into "1995", "06", "" and "", which gives
				// 1995-06-01; a missing or unreadable year, or one at or before 1600, becomes
				// 1600.
				if (tmpyr <= 1600)
					tmpyr = 1600;
				try
				{
					tmpmo = Convert.ToInt32(datepieces[1]);
				} 
				catch(System.FormatException)
				{
					tmpmo = 1;
				}
				if (tmpmo <= 0)
					tmpmo = 1;
				try
				{
					tmpda = Convert.ToInt32(datepieces[2]);
				} 
				catch(System.FormatException)
				{
					tmpda = 1;
				}
				if (tmpda <= 0)
					tmpda = 1;
				// Month and day are raised to at least 1 but never capped, so a month above 12 or
				// a day past the month's end makes the DateTime constructor throw, and nothing
				// here catches it.
				return new DateTime(tmpyr, tmpmo, tmpda);
			}
			
		}

		internal bool ImportNWISWebXML(string inxmlfile, IFeatureClass studyareafc, IFeatureClass tmpsitesfc, ITable tmptable, frmInfo infoform)
		{
			XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.XmlResolver = null;
			// Loading the file and every step below run outside any try block, so a bad file or a
			// failed insert reaches the caller as an exception.
			xDoc.Load(inxmlfile);

			XmlElement root = xDoc.DocumentElement;

			IGeoDataset gd = (IGeoDataset)studyareafc;

			int itemcounter;
			ArrayList sitelist = new ArrayList();
			IGeometryCollection allstudygeoms = this.getallgeoms(studyareafc);
			IRelationalOperator ro = (IRelationalOperator)allstudygeoms;

			for (int i=0;i<root.ChildNodes.Count;i++)
			{
				itemcounter = i + 1;
				infoform.infotext("Importing " + itemcounter.ToString() + " of " + root.ChildNodes.Count.ToString());
				// DoEvents lets the form repaint the progress text during a long import.
				Application.DoEvents();
				string xType = root.ChildNodes.Item(i).Name;
				switch (xType)
				{
					case "Site":
						// Elements are handled strictly in file order, and addImportWL's result is
						// ignored, so water levels for unknown sites are skipped silently.
						sitelist.Add(this.addImportSite(root.ChildNodes.Item(i), tmpsitesfc, ro));
						break;
					case "WL":
						this.addImportWL(root.ChildNodes.Item(i), tmptable, sitelist);
						break;
					default:
						break;
				}
			}
			// True only means the loop finished.
			return true;
		}
	}
}
