// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.Geometry): solo los tipos de los campos de Report.Tools.
namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d { }

    public struct Point3d { }
}
