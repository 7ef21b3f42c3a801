// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.Colors): un color guarda su índice ACI.
namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByAci }

    public class Color
    {
        public short ColorIndex { get; private set; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex)
        {
            return new Color { ColorIndex = colorIndex };
        }
    }
}
