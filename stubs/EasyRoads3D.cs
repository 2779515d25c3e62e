// Stand-in for the EasyRoads3D road tool's namespace, which DCWUtils imports and uses nothing of.
namespace EasyRoads3D
{
}
