// Sustituto de la API administrada de AutoCAD (Autodesk.AutoCAD.DatabaseServices): la base de datos del dibujo, en memoria.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }

    /// <summary>
    /// Identifica un objeto de la base de datos; nulo mientras el objeto no está en ninguna.
    /// </summary>
    public struct ObjectId
    {
        internal readonly DBObject Objeto;

        internal ObjectId(DBObject objeto)
        {
            Objeto = objeto;
        }
    }

    public struct Handle { }

    public abstract class DBObject
    {
        internal bool abiertoParaEscritura;

        public ObjectId ObjectId { get; private set; }

        public ObjectId OwnerId { get; private set; }

        public void UpgradeOpen()
        {
            abiertoParaEscritura = true;
        }

        /// <summary>
        /// Pone un objeto nuevo en este contenedor, que debe estar abierto para escritura.
        /// </summary>
        internal ObjectId Agregar(DBObject objeto)
        {
            if (!abiertoParaEscritura)
                throw new Runtime.Exception("El objeto no está abierto para escritura.");
            if (objeto.ObjectId.Objeto != null)
                throw new Runtime.Exception("El objeto ya está en una base de datos.");
            objeto.ObjectId = new ObjectId(objeto);
            objeto.OwnerId = ObjectId;
            return objeto.ObjectId;
        }

        internal static T Nuevo<T>(T objeto) where T : DBObject
        {
            objeto.ObjectId = new ObjectId(objeto);
            objeto.abiertoParaEscritura = true;
            return objeto;
        }
    }

    public class Entity : DBObject { }

    public class Polyline : Entity { }

    /// <summary>
    /// Guarda sus registros por nombre.
    /// </summary>
    public abstract class SymbolTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> registros = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);

        public bool Has(string key)
        {
            return registros.ContainsKey(key);
        }

        public ObjectId this[string key]
        {
            get { return registros[key]; }
        }

        public ObjectId Add(SymbolTableRecord record)
        {
            if (string.IsNullOrEmpty(record.Name) || Has(record.Name))
                throw new Runtime.Exception("Nombre no válido o ya en uso: \"" + record.Name + "\".");
            return registros[record.Name] = Agregar(record);
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class LayerTable : SymbolTable { }

    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; }
    }

    public class BlockTable : SymbolTable { }

    public class BlockTableRecord : SymbolTableRecord
    {
        public const string ModelSpace = "*Model_Space";

        public ObjectId AppendEntity(Entity entity)
        {
            return Agregar(entity);
        }
    }

    /// <summary>
    /// Una base de datos nueva tiene la capa 0, actual, y el espacio modelo.
    /// </summary>
    public class Database
    {
        internal Database()
        {
            LayerTable capas = DBObject.Nuevo(new LayerTable());
            BlockTable bloques = DBObject.Nuevo(new BlockTable());
            LayerTableId = capas.ObjectId;
            BlockTableId = bloques.ObjectId;
            Clayer = capas.Add(new LayerTableRecord { Name = "0", Color = Color.FromColorIndex(ColorMethod.ByAci, 7) });
            bloques.Add(new BlockTableRecord { Name = BlockTableRecord.ModelSpace });
        }

        public ObjectId LayerTableId { get; private set; }

        public ObjectId BlockTableId { get; private set; }

        public ObjectId Clayer { get; set; }

        public TransactionManager TransactionManager { get; } = new TransactionManager();
    }

    public class TransactionManager
    {
        public Transaction StartTransaction()
        {
            return new Transaction();
        }
    }

    /// <summary>
    /// El sustituto aplica cada cambio en el momento: al confirmar o al desechar no queda nada por hacer.
    /// </summary>
    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            id.Objeto.abiertoParaEscritura = mode == OpenMode.ForWrite;
            return id.Objeto;
        }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }

        public void Commit() { }

        public void Dispose() { }
    }
}
