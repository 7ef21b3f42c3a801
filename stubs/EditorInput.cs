// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.EditorInput): la línea de comandos es la salida estándar.
using System;

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        public void WriteMessage(string format, params object[] args)
        {
            Console.Write(format, args);
        }
    }
}
