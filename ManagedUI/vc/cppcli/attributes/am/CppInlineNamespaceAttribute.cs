/*
 * Repeatable assembly attribute; its constructor keeps nothing, so the name exists only in
 * metadata.
 */
using System;

namespace vc.cppcli.attributes.am
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute(string namespaceName)
        {
        }
    }
}
