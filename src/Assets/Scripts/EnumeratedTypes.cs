// CityMain.cs imports this namespace; the enums it uses (SceneUI, CityUI, CityState) are global,
// as the other scripts that use them import nothing.
namespace EnumeratedTypes
{
}
