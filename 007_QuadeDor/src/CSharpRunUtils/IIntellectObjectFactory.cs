/*
 * Declares a factory that builds an IntellectObject from a type string.
 */
namespace CSharpRunUtils
{
    internal interface IIntellectObjectFactory
    {
        CSharpRunUtils.IntellectTree.IntellectObject Create(string type);
    }
}
