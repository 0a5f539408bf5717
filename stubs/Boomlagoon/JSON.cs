// Stand-in for the Boomlagoon.JSON library: PetAttribute.cs only imports its namespace.
// An empty namespace is not emitted into the assembly; this internal type makes `using Boomlagoon.JSON;` resolve.
namespace Boomlagoon.JSON { internal static class Namespace { } }
