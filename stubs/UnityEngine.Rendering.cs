// A stand-in for Unity's rendering namespace.
namespace UnityEngine.Rendering { }
