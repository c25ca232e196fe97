// Plug-in stand-in (not SimpleJson): the scripts only import the namespace and use nothing from it;
// a namespace needs one type to exist outside its own assembly.
namespace SimpleJson { class NamespaceMarker { } }
