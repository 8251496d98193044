using System.Collections.Generic;

namespace DbImport2.DbImport2Run
{
    /// <summary> Представляет узел дерева </summary>
    /// <typeparam name="T"> Тип ассоциированного объекта </typeparam>
    internal class TreeNode<T>
    {
        /// <summary> Родитель текущей записи </summary>
        public TreeNode<T> Parent { get; set; }
        
        /// <summary> Ассоциированный объект </summary>
        public T AssociatedObject { get; set; }
        
        /// <summary> Коллекция дочерних записей </summary>
        public List<TreeNode<T>> Children = new List<TreeNode<T>>();
    }
}
