using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Internal;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;





namespace Report
{
    /// <summary>
    /// Herramientas
    /// </summary>
    public class Tools
    {

        /// <summary>
        /// Nodo
        /// </summary>
        public struct Nodo
        {
            /// <summary>
            /// Vertice
            /// </summary>
            Point2d vertice;
            /// <summary>
            /// These are integer links between nodes and station numbers. What they index is set by
            /// the code that fills the struct.
            /// </summary>
            int anterior;
            int siguiente;
            int indice;
            int estacion;
            int estacionSiguiente;


            /// <summary>
            /// Vertice
            /// </summary>
            public Point2d Vertice
            {
                get{ return vertice;}
                set{vertice = value;}
            }

            public Int32 Anterior
            {
                get { return anterior; }
                set { anterior = value; }
            }

            public Int32 Siguiente
            {
                get { return siguiente; }
                set { siguiente = value; }
            }

            public Int32 Indice
            {
                get { return indice; }
                set { indice = value; }
            }

            public Int32 Estacion
            {
                get { return estacion; }
                set { estacion = value; }
            }

            public Int32 EstacionSiguiente
            {
                get { return estacionSiguiente; }
                set { estacionSiguiente = value; }
            }
        }

        /// <summary>
        /// One row of the boundary table. All values are kept as text that is already formatted.
        /// ObjID and Hdle tie the row to a drawing object.
        /// </summary>
        public struct Filas
        {
            string est;
            string pv;
            string rumbo;
            string azimut;
            string distancia;
            string v;
            string x;
            string y;
            string area;
            ObjectId objId;
            Handle hdle;

            public string EST
            {
                get { return est; }
                set { est = value; }
            }
            public string PV
            {
                get { return pv; }
                set { pv = value; }
            }
            public string Rumbo
            {
                get { return rumbo; }
                set { rumbo = value; }
            }
            public string Distancia
            {
                get { return distancia; }
                set { distancia = value; }
            }
            public string V
            {
                get { return v; }
                set { v = value; }
            }
            public string X
            {
                get { return x; }
                set { x = value; }
            }
            public string Y
            {
                get { return y; }
                set { y = value; }
            }
            public string Area
            {
                get { return area; }
                set { area = value; }
            }

            public ObjectId ObjID
            {
                get { return objId; }
                set { objId = value; }
            }

            public Handle Hdle
            {
                get { return hdle; }
                set { hdle = value; }
            }

            public string Azimut
            {
                get { return azimut; }
                set { azimut = value; }
            }
        }

        /// <summary>
        /// The settings for building one table. The flags choose azimuth or bearing, seconds and
        /// their decimals, and hectares. Ndecimales is the number of decimal places used for
        /// numbers.
        /// </summary>
        public class Tabla
        {
            #region Campos
            private bool azimuth;
            private bool dinamica;
            private Point3d est;
            private bool etiquetas;
            private bool hectareas;
            private Int32 ixEst;
            private Int32 ixPV;
            private Int32 nDecimales;
            private Int32 nEst;
            private string nLayer;
            private bool original;
            private Polyline polilinea;
            private Point3d pv;
            private bool segDecimales;
            private bool segundos;
            private double textSize;
            private double tagTextSize;
            private Point3d tblPt;
            #endregion

            #region Propiedades
            public bool Azimuth
            {
                get { return azimuth; }
                set { azimuth = value; }
            }

            public bool Dinamica
            {
                get { return dinamica; }
                set { dinamica = value; }
            }

            public Point3d EST
            {
                get { return est; }
                set { est = value; }
            }

            public bool Etiquetas
            {
                get { return etiquetas; }
                set { etiquetas = value; }
            }

            public bool Hectareas
            {
                get { return hectareas; }
                set { hectareas = value; }
            }

            public Int32 IxEst
            {
                get { return ixEst; }
                set { ixEst = value; }
            }

            public Int32 IxPV
            {
                get { return ixPV; }
                set { ixPV = value; }
            }

            public Int32 Ndecimales
            {
                get { return nDecimales; }
                set { nDecimales = value; }
            }

            public Int32 NEst
            {
                get { return nEst; }
                set { nEst = value; }
            }

            public string Nlayer
            {
                get { return nLayer; }
                set { nLayer = value; }
            }

            public bool Original
            {
                get { return original; }
                set { original = value; }
            }

            public Polyline Polilinea
            {
                get { return polilinea; }
                set { polilinea = value; }
            }

            public Point3d PV
            {
                get { return pv; }
                set { pv = value; }
            }

            public bool SegDecimales
            {
                get { return segDecimales; }
                set { segDecimales = value; }
            }

            public bool Segundos
            {
                get { return segundos; }
                set { segundos = value; }
            }

            public Double TextSize
            {
                get { return textSize; }
                set { textSize = value; }
            }

            public Point3d TblPnt
            {
                get { return tblPt; }
                set { tblPt = value; }
            }

            public Double TagTextSize
            {
                get { return tagTextSize; }
                set { tagTextSize = value; }
            }
            #endregion

            #region Constructor
            public Tabla() { }
            #endregion

        }



        /// <summary>
        /// This is shared by every call to CreateLayer. Each layer that is created takes the
        /// current ACI value, and the value is then increased, so successive new layers get
        /// successive colour indexes from 1 to 255, then from 1 again: 0 (ByBlock) and values
        /// above 255 are no colour for a layer.
        /// </summary>
        private static short _colorIndex = 1;

        /// <summary>
        /// Estableces una capa, sin colisión.
        /// </summary>
        /// <param name="layerName">Nombre a emplear para la capa.</param>
        public static void CreateLayer(string layerName)
        {
            // AutoCAD active document
            Document Doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database DataBase = Doc.Database;
            Editor Ed = Doc.Editor;

            // The layer table is first opened for read. It is upgraded to write only after it is
            // known that the name is not already in use.
            using (Transaction Trx = DataBase.TransactionManager.StartTransaction())
            {
                // Abrimos la tabla de capas.
                LayerTable Lt =
                    (LayerTable)Trx.GetObject(DataBase.LayerTableId,
                                                               OpenMode.ForRead);

                // Establecemos el nombre temporal para la capa
                string Name = layerName;

                do
                {
                    try
                    {
                        // Si la capa ya existe salgamos..
                        if (Lt.Has(layerName))
                        {
                            // Informamos al usuario.
                            Ed.WriteMessage("\nLa capa [" + layerName + "] ya existe.");
                            // An existing layer is left untouched and is not made current. The
                            // transaction is disposed without a commit.
                            return;
                        }
                        else
                        {
                            // La capa no existe establecemos el nombre objetivo, que no puede ser vacío.
                            Name = layerName;
                            if (Name == "") throw new ArgumentException("layerName");
                        }
                    }
                    catch
                    {
                        // Notificamos al usuario y salimos sin crear la capa.
                        Ed.WriteMessage("\nNo fue posible establecer la capa.");
                        return;
                    }
                } while (Name == "");

                // Cremos la capa.
                LayerTableRecord Layer = new LayerTableRecord();

                // This uses the name that was checked above. The record is named before Add,
                // because the table needs the name to index the entry.
                Layer.Name = Name;

                // Establece el color.
                Layer.Color = Color.FromColorIndex(ColorMethod.ByAci, _colorIndex);

                // Deseamos que la capa sea de escritura.
                Lt.UpgradeOpen();

                // Agregamos la capa a la tabla.
                ObjectId Id = Lt.Add(Layer);

                // Notificando a la transaccion.
                Trx.AddNewlyCreatedDBObject(Layer, true);

                // Establecemos la nueva configuracion a la instancia de plano
                DataBase.Clayer = Id;

                // Terminamos esta transaccion, puesto que terminamos.
                Trx.Commit();

                // Notificamos la creacion de la capa.
                Ed.WriteMessage("\nSe ha creado la capa \"{0}\" con un indexado de {1}.", Name, _colorIndex++);
                if (_colorIndex > 255) _colorIndex = 1;

            }
        }
         /// <summary>
         /// Función cuyo intérprete de grados devuelve la cantidad de grados sin considerar el acomodo a grados extendidos (circulares)
         /// </summary>
        public static double gradosAgrados(double grados)
        {
            // Only values of 360 or more are reduced. Negative angles are returned unchanged. For
            // example, 725 becomes 5.
            while (grados >= 360)
            {
                grados -= 360;
            }
            return grados;
        }

        public static string gradosArumbo(string grados, int gradosEnteros)
        {
            string s = "";
            // The limits match those in rumbo, so the letters agree with the angle that was
            // reduced there. Whole degrees of exactly 90 or 270 lie on the north or south axis,
            // and for them the east/west letter is replaced with blanks so the text keeps the same
            // length.
            if (gradosEnteros >= 0 && gradosEnteros <= 90)
            {
                s = " N " + grados + " E ";
                if (gradosEnteros == 90)
                {
                    s = " N " + grados + "   ";
                }
            }
            if (gradosEnteros > 90 && gradosEnteros <= 180)
            {
                s = " N " + grados + " W ";
            }
            if (gradosEnteros > 180 && gradosEnteros <= 270)
            {
                s = " S " + grados + " W ";
                if (gradosEnteros == 270)
                {
                    s = " S " + grados + "   ";
                }
            }
            if (gradosEnteros > 270)
            {
                s = " S " + grados + " E ";
            }
            return s;
        }  

        public static string gradosAsexagesimales(double grados, bool segundos, bool decimales)
        {
            string s = "";
            double gradosReducidos = gradosAgrados(grados);          
            // Each part is truncated toward zero, not rounded. For example, 30.5125° gives 30°,
            // then 0.5125 × 60 = 30.75 gives 30', and 0.75 × 60 = 45 gives 45".
            int valorEntero = (int)gradosReducidos;
            double minutos = (gradosReducidos - valorEntero) * 60;
            int minutosEntero = (int)minutos;
            double segundosNumero = (minutos - minutosEntero) * 60;
            // The seconds are rounded to two places before the whole-second value is taken, so the
            // decimal and whole forms agree to within 0.01". Seconds that round to 60 are carried
            // into the minutes, and 60 minutes into the degrees, which gradosAgrados folds at 360.
            segundosNumero = Math.Round(segundosNumero, 2);
            if (segundosNumero >= 60)
            {
                segundosNumero -= 60;
                minutosEntero++;
            }
            if (minutosEntero >= 60)
            {
                minutosEntero -= 60;
                valorEntero = (int)gradosAgrados(valorEntero + 1);
            }
            int segundosEntero = (int)segundosNumero;
            // The minutes always appear. The seconds are added only when the segundos flag is set,
            // and decimales then chooses between "N2" text and whole seconds.
            s = (valorEntero.ToString() + "°") + (minutosEntero.ToString() + '\'');
            if (segundos)
	        {
                if (decimales)
                {
                    s += segundosNumero.ToString("N2") + "\"" ;
                }
                else
                {
                    s += segundosEntero.ToString() + "\"";                    
                }
	        }           
             return s;
        }

        /// <summary>
        /// Función que convierte radianes a grados
        /// </summary>
        public static double radianesAgrados(double radianes)
        {
         return Tools.gradosAgrados( 180 * radianes / Math.PI);
        }

        /// <summary>
        ///  Función que calcula el Rumbo, en Azimuth o Circular
        ///                         0
        ///                  270 <    > 90
        ///                         180
        /// </summary>
        public static string rumbo(double radianes, bool azimuth, bool segundos, bool segundosDecimales)
        {
            // The CAD angle arrives in radians measured counterclockwise from the X axis (east),
            // so it is turned into degrees in [0, 360) before either kind of direction is built
            // from it.
            double grados = Tools.radianesAgrados(radianes);
            if (azimuth)
            {
                double gradosReducidos = Tools.gradosAgrados(grados);
                // This turns the counterclockwise-from-east angle into a clockwise-from-north
                // azimuth. The result can reach 450, and gradosAsexagesimales folds it back below
                // 360. For example, 0 rad (east) gives 450, which becomes 90; π/2 (north) gives
                // 360, which becomes 0.
                double azimutGradosPositivo = (360 - gradosReducidos + 90);                
                return Tools.gradosAsexagesimales(azimutGradosPositivo, segundos, segundosDecimales); 
            }
            else
            {
                // The quadrant is chosen from the degrees of the CAD angle rounded up, so that an
                // angle a fraction past 90, 180 or 270 lies in the next quadrant. The same
                // whole-degree value is passed on so that gradosArumbo picks its N/S and E/W
                // letters with the same limits.
                int gradosEnteros = (int)Math.Ceiling(grados);
                if (gradosEnteros <= 90)
                {
                    // In the first quadrant the bearing is measured from north toward east. For
                    // example, a CAD angle of 30° gives 60°, shown as " N 60°0' E ".
                    grados = 90 - grados;
                }
                else if (gradosEnteros > 90 && gradosEnteros <= 180)
                {
                    grados = grados - 90;
                }
                else if (gradosEnteros > 180 && gradosEnteros <= 270  )
                {
                    // From 180° to 270° the angle is measured back from south toward west. For
                    // example, 200° gives 70°, shown as " S 70°0' W ".
                    grados = (270 - grados);
                }
                else                 
                {
                    grados = grados - 270;
                }
                return Tools.gradosArumbo(Tools.gradosAsexagesimales(grados, segundos, segundosDecimales), gradosEnteros);
            }
        }

        public static string strNumber(double numero, int posicionesDecimales)
        {
            // The "N" format uses the group and decimal separators of the current culture. For
            // example, 1234.5 with 2 places gives "1,234.50" under en-US.
            return numero.ToString("N" + posicionesDecimales.ToString());
        }

            /// <summary>
            /// The entity must be new, not yet in any database. It is appended to model space in
            /// the given document's own transaction, and the result is true once that transaction
            /// commits. Exceptions from the API are not caught here.
            /// </summary>
            public static bool agregaEntidad(Entity ent, Document doc)
            {
                Transaction txAgregaEntidad = doc.TransactionManager.StartTransaction();
                using (txAgregaEntidad)
                {
                    BlockTable bt = (BlockTable)txAgregaEntidad.GetObject(doc.Database.BlockTableId, OpenMode.ForRead);
                    //Abrimos la tabla de registros del Espacio Modelo para escritura
                    BlockTableRecord btr = (BlockTableRecord)txAgregaEntidad.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                    //Enviamos la entidad al Espacio Modelo
                    btr.AppendEntity(ent);
                    //Notificamos a la transacción
                    txAgregaEntidad.AddNewlyCreatedDBObject(ent, true);
                    //Guardamos los cambios
                    txAgregaEntidad.Commit();
                }
                
                return true;

            }

    }
}
