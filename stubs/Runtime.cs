// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.Runtime e Internal).
namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// La excepción con la que el sustituto rechaza una operación.
    /// </summary>
    public class Exception : System.Exception
    {
        public Exception(string message) : base(message) { }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    // Solo para que el espacio de nombres exista.
    internal class Interno { }
}
