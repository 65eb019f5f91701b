// KT and KT.UI are empty namespaces: the panels import them and use nothing from them.
namespace KT.UI
{
}
