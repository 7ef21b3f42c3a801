/*
 * Exercises Report.Tools against the one Document that the stub's DocumentManager always returns.
 * That Document persists, so layers and the colour counter carry over from test to test. Each test
 * reads the result back through short read-only transactions. Command-line messages are caught by
 * swapping Console.Out around the call. The expected text is taken with its leading "\n" and its
 * exact spacing.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace Report.Tests
{
    /// <summary>
    /// Pruebas de Report.Tools sobre el dibujo abierto del sustituto de AutoCAD. Comparten ese dibujo,
    /// el contador de colores y la salida estándar, así que corren una tras otra.
    /// </summary>
    public class ToolsTests
    {
        /// <summary>
        /// The same Document in every test, so layers made by earlier tests are still there;
        /// assertions use fresh names or relative values.
        /// </summary>
        private static readonly Document Doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

        // Lo que la línea de comandos dice durante la acción.
        private static string LineaDeComandos(Action accion)
        {
            TextWriter anterior = Console.Out;
            StringWriter salida = new StringWriter();
            Console.SetOut(salida);
            // Console.Out is restored in finally, so a throwing action does not leave later output
            // going into this writer; Console is process-wide, so output from other threads is
            // caught too.
            try { accion(); } finally { Console.SetOut(anterior); }
            return salida.ToString();
        }

        /// <summary>
        /// The cast throws InvalidCastException if the id opens an object of another type.
        /// </summary>
        private static T Abrir<T>(ObjectId id) where T : DBObject
        {
            using (Transaction trx = Doc.TransactionManager.StartTransaction())
            {
                return (T)trx.GetObject(id, OpenMode.ForRead);
            }
        }

        /// <summary>
        /// For example, 30 gives π/6.
        /// </summary>
        private static double Radianes(double grados)
        {
            return grados * Math.PI / 180;
        }

        #region Trabajos

        [Fact]
        public void CreateLayer_CreaLaCapaConElColorSiguienteYLaHaceActual()
        {
            string mensaje = LineaDeComandos(() => Tools.CreateLayer("Muros"));

            LayerTable capas = Abrir<LayerTable>(Doc.Database.LayerTableId);
            Assert.True(capas.Has("Muros"));
            Assert.Equal(capas["Muros"], Doc.Database.Clayer);
            // The colour index is read back rather than fixed, because the shared counter's
            // position depends on which tests ran before.
            short indice = Abrir<LayerTableRecord>(capas["Muros"]).Color.ColorIndex;
            Assert.Equal("\nSe ha creado la capa \"Muros\" con un indexado de " + indice + ".", mensaje);
        }

        [Fact]
        public void AgregaEntidad_PoneLaEntidadEnElEspacioModelo()
        {
            Polyline polilinea = new Polyline();

            Assert.True(Tools.agregaEntidad(polilinea, Doc));
            BlockTable bloques = Abrir<BlockTable>(Doc.Database.BlockTableId);
            Assert.Equal(bloques[BlockTableRecord.ModelSpace], polilinea.OwnerId);
        }

        [Fact]
        public void Rumbo_ComoAzimutSeMideDesdeElNorteEnSentidoHorario()
        {
            // An angle of 0 radians points east, which is 90° clockwise from north.
            Assert.Equal("90°0'", Tools.rumbo(0, true, false, false));
        }

        [Fact]
        public void Rumbo_ComoRumboDelPrimerCuadrante()
        {
            // A math angle of 30° lies 60° from north toward east; the surrounding spaces are part
            // of the expected text.
            Assert.Equal(" N 60°0' E ", Tools.rumbo(Radianes(30), false, false, false));
        }

        [Fact]
        public void GradosAsexagesimales_TruncaCadaParte()
        {
            // 0.5125° is 30.75', kept as 30', and 0.75' is 45".
            Assert.Equal("30°30'45\"", Tools.gradosAsexagesimales(30.5125, true, false));
        }

        [Fact]
        public void StrNumber_UsaElFormatoNDeLaCulturaActual()
        {
            // This sets the culture for the current thread and leaves it set after the test, so
            // en-US N2 gives a comma for thousands and a point for decimals.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal("1,234.50", Tools.strNumber(1234.5, 2));
        }

        #endregion

        #region Capas y entidades

        [Fact]
        public void CreateLayer_ConUnNombreEnUsoNoCambiaNada()
        {
            LineaDeComandos(() => Tools.CreateLayer("Ejes"));
            LineaDeComandos(() => Tools.CreateLayer("Otra"));
            ObjectId actual = Doc.Database.Clayer;

            string mensaje = LineaDeComandos(() => Tools.CreateLayer("Ejes"));

            // "Otra" was made current after "Ejes", so an unchanged Clayer shows that the repeat
            // call did not switch layers.
            Assert.Equal("\nLa capa [Ejes] ya existe.", mensaje);
            Assert.Equal(actual, Doc.Database.Clayer);
        }

        [Fact]
        public void CreateLayer_CadaCapaNuevaTomaElIndiceSiguiente()
        {
            LineaDeComandos(() => Tools.CreateLayer("Primera"));
            LineaDeComandos(() => Tools.CreateLayer("Segunda"));

            LayerTable capas = Abrir<LayerTable>(Doc.Database.LayerTableId);
            short primera = Abrir<LayerTableRecord>(capas["Primera"]).Color.ColorIndex;
            Assert.Equal(primera + 1, Abrir<LayerTableRecord>(capas["Segunda"]).Color.ColorIndex);
        }

        [Fact]
        public void CreateLayer_LosColoresVanDel1Al255()
        {
            // Una vuelta completa del contador, empiece donde empiece.
            LayerTable capas = Abrir<LayerTable>(Doc.Database.LayerTableId);
            // Each call takes a new colour index, so 256 calls pass the counter's wrap point at
            // least once, wherever it starts.
            for (int i = 0; i < 256; i++)
            {
                LineaDeComandos(() => Tools.CreateLayer("Color" + i));
                Assert.InRange(Abrir<LayerTableRecord>(capas["Color" + i]).Color.ColorIndex, 1, 255);
            }
        }

        [Fact]
        public void CreateLayer_ConUnNombreVacioFallaSinCrearCapa()
        {
            ObjectId actual = Doc.Database.Clayer;

            // Debe volver, no quedarse en el bucle.
            string mensaje = LineaDeComandos(() => Assert.True(Task.Run(() => Tools.CreateLayer("")).Wait(10000)));

            Assert.Equal("\nNo fue posible establecer la capa.", mensaje);
            Assert.False(Abrir<LayerTable>(Doc.Database.LayerTableId).Has(""));
            Assert.Equal(actual, Doc.Database.Clayer);
        }

        [Fact]
        public void AgregaEntidad_ConUnaEntidadYaEnLaBaseDeDatosLanzaLaExcepcion()
        {
            Polyline polilinea = new Polyline();
            Tools.agregaEntidad(polilinea, Doc);

            // xUnit's Throws needs this exact type; a derived exception would fail the test.
            Assert.Throws<Autodesk.AutoCAD.Runtime.Exception>(() => Tools.agregaEntidad(polilinea, Doc));
        }

        #endregion

        #region Rumbos y grados

        /// <summary>
        /// Cases trace as 90° minus the angle, taken from north: 200 gives azimuth 250, so S 70 W,
        /// and 180.5 gives 269.5, so S 89°30' W. Due north or south puts spaces where the E/W
        /// letter goes.
        /// </summary>
        [Theory]
        [InlineData(120, " N 30°0' W ")]
        [InlineData(200, " S 70°0' W ")]
        [InlineData(330, " S 60°0' E ")]
        [InlineData(90, " N 0°0'   ")]
        [InlineData(270, " S 0°0'   ")]
        [InlineData(90.5, " N 0°30' W ")]
        [InlineData(180.5, " S 89°30' W ")]
        [InlineData(270.5, " S 0°30' E ")]
        public void Rumbo_ComoRumboPorCuadrante(double grados, string esperado)
        {
            Assert.Equal(esperado, Tools.rumbo(Radianes(grados), false, false, false));
        }

        /// <summary>
        /// 30.9999° is 59.994', cut to 59'. The near-120 case checks that rounding carries into the
        /// degrees, and 359.9999999 with decimals checks that a full turn comes out as 0.
        /// </summary>
        [Theory]
        [InlineData(30.5125, false, false, "30°30'")]
        [InlineData(30.5125, true, true, "30°30'45.00\"")]
        [InlineData(30.9999, false, false, "30°59'")]
        [InlineData(119.99999999999999, true, false, "120°0'0\"")]
        [InlineData(359.9999999, true, true, "0°0'0.00\"")]
        public void GradosAsexagesimales_SegundosRedondeoYVuelta(double grados, bool segundos, bool decimales, string esperado)
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Assert.Equal(esperado, Tools.gradosAsexagesimales(grados, segundos, decimales));
        }

        /// <summary>
        /// 725 gives 5 after removing 720, 360 gives 0, and negative values come back as they are.
        /// </summary>
        [Theory]
        [InlineData(725, 5)]
        [InlineData(360, 0)]
        [InlineData(-30, -30)]
        public void GradosAgrados_VuelveLosDe360OMasYDejaLosNegativos(double grados, double esperado)
        {
            Assert.Equal(esperado, Tools.gradosAgrados(grados));
        }

        #endregion
    }
}
