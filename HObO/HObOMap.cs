/*
 * Builds ArcGIS map content from an Access personal geodatabase file: it reads a stored map
 * document path from a property table, and builds a study area polygon layer and a wells point
 * layer, each with its own renderer. Every public method opens its own workspace from the path it
 * is given, and the wells renderer opens that same file again to read a lookup table of flag
 * colours and labels. No state is shared between calls, so they can run in any order. Errors are
 * written to HObODebug and then returned as an empty string or null, so callers must check for
 * those results.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using ESRI.ArcGIS.Display;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.DataSourcesGDB;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.esriSystem;

namespace HObO
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of geodatabase files.
    /// </summary>
    public class HObOMap
    {
        //###################################Constructor###################################//
        public HObOMap() { }

        //##################################Public Methods##################################//
        
        //#################################Get mxdfilename##################################//
        public String GetMXDFile(String dbfilename)
        {
            //Geodatabase
            IWorkspaceFactory pWorkspaceFactory;
            IWorkspace pWorkspace;
            IFeatureWorkspace pFWorkspece;
            //Geodatabese Table
            ITable pMapPathTable;
            //Query
            IQueryFilter pMapPathQuerryFilter;
            ICursor pMapPathQueryCursor;
            IRow pMapPathRow;
            try
            {
                // An empty path returns before any workspace is opened; a null path throws here
                // instead, and the catch below turns that into "" as well.
                if (dbfilename.Length == 0)
                {
                    return "";
                }
                pWorkspaceFactory = new AccessWorkspaceFactory();
                // The second argument is the parent window handle, and 0 means no parent window.
                pWorkspace = pWorkspaceFactory.OpenFromFile(dbfilename, 0);
                pFWorkspece = (IFeatureWorkspace)pWorkspace;

                pMapPathTable = pFWorkspece.OpenTable("HObOProp");
                pMapPathQuerryFilter = new QueryFilter();
                // The map document path is stored as the Description of the HObOProp row whose
                // FlagID is MXD.
                pMapPathQuerryFilter.WhereClause = "FlagID = 'MXD'";
                // With recycling off, each NextRow call hands back its own row object.
                pMapPathQueryCursor = pMapPathTable.Search(pMapPathQuerryFilter, false);

                // Only the first matching row is read, so any further MXD rows are ignored; with
                // no match at all the method returns "".
                pMapPathRow = pMapPathQueryCursor.NextRow();
                if (pMapPathRow != null)
                {
                    return pMapPathRow.get_Value(pMapPathTable.FindField("Description")).ToString();
                }

                return "";
            }
            catch (Exception e)
            {
                // Logs the message with its stack trace and returns "", so a failure looks the
                // same to callers as a missing setting.
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return "";
            }
        }

        //#################################Get StudyArea Layer#################################//
        public ILayer GetStudyArea(String dbfilename)
        {
            //Geodatabase
            IWorkspaceFactory pStdAreaWorkspaceFactory;
            IWorkspace pStdAreaWorkspace;
            IFeatureWorkspace pStdAreaFWorkspece;
            IFeatureClass pStdAreaFeatureClass;
            IFeatureLayer pStdAreaFeatureLayer;
            IGeoFeatureLayer pGStdAreaFeatureLayer;

            try
            {
                // The empty-path check mirrors GetMXDFile, but the result here is null, not "".
                if (dbfilename.Length == 0) { return null; }
                pStdAreaWorkspaceFactory = new AccessWorkspaceFactory();
                pStdAreaWorkspace = pStdAreaWorkspaceFactory.OpenFromFile(dbfilename, 0);
                pStdAreaFWorkspece = (IFeatureWorkspace)pStdAreaWorkspace;
                pStdAreaFeatureClass = pStdAreaFWorkspece.OpenFeatureClass("HObOStudyArea");
                pStdAreaFeatureLayer = new FeatureLayer();
                pStdAreaFeatureLayer.FeatureClass = pStdAreaFeatureClass;
                pGStdAreaFeatureLayer = (IGeoFeatureLayer)pStdAreaFeatureLayer;
                // The fill renderer comes from mkStudyAreaRender, which returns null if building
                // the symbol failed.
                pGStdAreaFeatureLayer.Renderer = mkStudyAreaRender();
                // Keeping this background polygon layer unselectable leaves selection to the wells
                // layer, which sets Selectable to true below.
                pStdAreaFeatureLayer.Selectable = false;
                return pStdAreaFeatureLayer;
            }
            catch (Exception e)
            {
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        //##################################Get Wells Layer##################################//
        public ILayer GetWells(String dbfilename)
        {
            //Geodatabase
            IWorkspaceFactory pWorkspaceFactory;
            IWorkspace pWorkspace;
            IFeatureWorkspace pFWorkspece;
            IFeatureClass pFeatureClass;
            //check dbfilename Length
            try
            {
                if (dbfilename.Length == 0) { return null; }

                pWorkspaceFactory = new AccessWorkspaceFactory();
                pWorkspace = pWorkspaceFactory.OpenFromFile(dbfilename, 0);
                pFWorkspece = (IFeatureWorkspace)pWorkspace;
                pFeatureClass = pFWorkspece.OpenFeatureClass("HObOWells");
                
                IFeatureLayer pFeatureLayer = new FeatureLayer();
                pFeatureLayer.FeatureClass = pFeatureClass;
                pFeatureLayer.Selectable = true;
                //renderer point
                IGeoFeatureLayer pGFeatureLayer;
                pGFeatureLayer = (IGeoFeatureLayer)pFeatureLayer;
                // The same path is passed on because the renderer reopens the geodatabase to read
                // HObOWellsLUT.
                IFeatureRenderer pWellRenderer = mkWellRender(dbfilename);
                pGFeatureLayer.Renderer = pWellRenderer;
                return pFeatureLayer;
            }
            catch (Exception e)
            {
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        //###############################################################################//
        //##################################Private Methods##############################//
        //###############################################################################//

        //#################################Makers - Renderer - Symbols#################################//
        //Make StudyArea Simple Fill Renderer, pale burly wood yellow
        private IFeatureRenderer mkStudyAreaRender()
        {
            try
            {
                ISimpleRenderer simpleRenderer;
                ISimpleFillSymbol stdAreaSymbol;
                //Make simplerenderer
                simpleRenderer = new SimpleRenderer();
                stdAreaSymbol = new SimpleFillSymbol();
                stdAreaSymbol.Style = esriSimpleFillStyle.esriSFSSolid;
                // The RGB values 244, 225, 164 give the pale yellow fill.
                stdAreaSymbol.Color = getRGBColor(244, 225, 164);
                simpleRenderer.Symbol = (ISymbol)stdAreaSymbol;
                return (IFeatureRenderer)simpleRenderer;
            }
            catch (Exception e)
            {
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        //Make Well Uniquvalues Renderer, control point color and style
        private IFeatureRenderer mkWellRender(String dbfilename)
        {
            try
            {
                IUniqueValueRenderer pUVRenderer;
                ISimpleMarkerSymbol pSimpleMarkerSymbol;
                pUVRenderer = new UniqueValueRenderer();
                pSimpleMarkerSymbol = new SimpleMarkerSymbol();
                pSimpleMarkerSymbol.Style = esriSimpleMarkerStyle.esriSMSCircle;
                pSimpleMarkerSymbol.Color = getRGBColor(255,255,255);
                // The white default circle exists, but with UseDefaultSymbol false, wells whose
                // WellFlag matches no FlagID in the lookup table are not drawn.
                pUVRenderer.DefaultSymbol = (ISymbol)pSimpleMarkerSymbol;
                pUVRenderer.UseDefaultSymbol = false;
                //field count
                pUVRenderer.FieldCount = 1;
                // Each well's symbol is chosen by the text value of its WellFlag field.
                pUVRenderer.set_Field(0, "WellFlag");

                IWorkspaceFactory pWorkspaceFactory;
                IWorkspace pWorkspace;
                IFeatureWorkspace pFWorkspece;
                ITable pITable;

                pWorkspaceFactory = new AccessWorkspaceFactory();
                pWorkspace = pWorkspaceFactory.OpenFromFile(dbfilename, 0);
                pFWorkspece = (IFeatureWorkspace)pWorkspace;
                pITable = pFWorkspece.OpenTable("HObOWellsLUT");
                // A null filter returns every row of the lookup table, and values are added to the
                // renderer in the order the cursor returns them.
                ICursor pTableCursor = pITable.Search(null, false);
                IRow pRow = pTableCursor.NextRow();
                while (pRow != null)
                {
                    pSimpleMarkerSymbol = new SimpleMarkerSymbol();
                    pSimpleMarkerSymbol.Style = esriSimpleMarkerStyle.esriSMSCircle;
                    // The casts need Red, Green and Blue stored as 32-bit integers; a null value
                    // or another numeric type makes the cast throw, and the whole renderer comes
                    // back null.
                    pSimpleMarkerSymbol.Color = getRGBColor((int)pRow.get_Value(pITable.FindField("Red")), (int)pRow.get_Value(pITable.FindField("Green")), (int)pRow.get_Value(pITable.FindField("Blue")));
                    // FlagID is turned into text to match WellFlag values. For example, a row with
                    // FlagID 3 and colour 255, 0, 0 draws wells whose WellFlag is 3 as red
                    // circles.
                    String FlagId = pRow.get_Value(pITable.FindField("FlagID")).ToString();
                    pUVRenderer.AddValue(FlagId, "", (ESRI.ArcGIS.Display.ISymbol)pSimpleMarkerSymbol);
                    // The row's Description becomes the legend label for that flag value.
                    pUVRenderer.set_Label(FlagId, pRow.get_Value(pITable.FindField("Description")).ToString());
                    pRow = pTableCursor.NextRow();
                }
                // An empty lookup table gives a renderer with no values, so no wells are drawn.
                return (IFeatureRenderer)pUVRenderer;
            }
            catch (Exception e)
            {
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds an RGB colour from three components, each expected in the range 0 to 255.
        /// </summary>
        private IColor getRGBColor(int red, int green, int blue)
        {
            try
            {
                IRgbColor pIRgbColor = new RgbColorClass();
                pIRgbColor.Red = red;
                pIRgbColor.Green = green;
                pIRgbColor.Blue = blue;
                return pIRgbColor;
            }
            catch (Exception e)
            {
                // On failure the colour is null, and the symbol that receives it is left to the
                // caller's own error handling.
                HObODebug pHObODebug = new HObODebug();
                pHObODebug.WriteError(e.Message + "\n" + e.StackTrace);
                return null;
            }
        }
    }
}
