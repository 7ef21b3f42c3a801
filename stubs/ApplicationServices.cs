// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.ApplicationServices): un dibujo abierto desde el inicio.
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// The single Document here is created once and kept. In AutoCAD,
    /// DocumentManager.MdiActiveDocument follows the active drawing window and is null when no
    /// drawing is open.
    /// </summary>
    public class Document
    {
        internal Document() { }

        public Database Database { get; } = new Database();

        public Editor Editor { get; } = new Editor();

        public TransactionManager TransactionManager { get { return Database.TransactionManager; } }
    }

    public class DocumentCollection
    {
        internal DocumentCollection() { }

        public Document MdiActiveDocument { get; } = new Document();
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}
