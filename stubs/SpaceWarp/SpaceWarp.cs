// Stand-in for the Pabile.FX.SpaceWarp camera effect package: only its namespace is imported (ShakeCamera.cs), so
// this file just makes the namespace exist in the assembly.
namespace Pabile.FX.SpaceWarp
{
    internal static class NamespaceAnchor { }
}
