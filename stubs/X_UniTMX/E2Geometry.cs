// Stand-in for the X_UniTMX plug-in's geometry namespace, which the game only names in a using directive.
namespace E2.Geometry
{
}
