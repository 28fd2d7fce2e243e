// Stand-in for UnityEngine.Events (engine): only its namespace is imported (SceneGeneratorFacade.cs), so this file
// just makes the namespace exist in the assembly.
namespace UnityEngine.Events
{
    internal static class NamespaceAnchor { }
}
