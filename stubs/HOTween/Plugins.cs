// Stand-in for Holoville HOTween 1.x's Plugins and Plugins.Core namespaces: the game imports both but uses none of
// their types (values are tweened by Tweener), so each holds one empty marker class only to make the namespace exist.
namespace Holoville.HOTween.Plugins
{
	public static class PluginsNamespace { }
}

namespace Holoville.HOTween.Plugins.Core
{
	public static class PluginsCoreNamespace { }
}
