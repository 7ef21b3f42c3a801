using System;
using System.Globalization;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Report;

namespace Ejemplo
{
    /// <summary>
    /// Hace la parte de AutoCAD para Report.Tools sobre el dibujo abierto del sustituto: cada argumento
    /// que es un número es un ángulo CAD en radianes; cada otro, el nombre de una capa a crear.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            foreach (string argumento in args)
            {
                double radianes;
                if (double.TryParse(argumento, NumberStyles.Float, CultureInfo.InvariantCulture, out radianes))
                {
                    Console.WriteLine("{0} rad: {1}°, azimut {2}, rumbo{3}", argumento,
                        Tools.strNumber(Tools.radianesAgrados(radianes), 4),
                        Tools.rumbo(radianes, true, true, true), Tools.rumbo(radianes, false, true, false));
                }
                else
                {
                    Tools.CreateLayer(argumento);
                }
            }
            Console.WriteLine();
            Console.WriteLine(Tools.agregaEntidad(new Polyline(), doc));
        }
    }
}
