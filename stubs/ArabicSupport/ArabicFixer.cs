// Stand-in for the ArabicSupport package: the game imports its namespace and uses nothing in it.
namespace ArabicSupport { class Namespace { } }
