// Stand-in for the A* Pathfinding Project types that the game's enum file names in its delegates
// and interfaces. Nothing calls into them, so they are empty.
namespace Pathfinding {
	public class Path { }
	public class GraphNode { }
	public class NavGraph { }
	public struct Progress { }
	public struct GraphHitInfo { }
	public class GraphUpdateObject { }
}

public class AstarPath { }
