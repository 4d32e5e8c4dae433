// Stand-in for the Obi asset: the scripts import its namespace and call nothing of it.
namespace Obi
{
}
