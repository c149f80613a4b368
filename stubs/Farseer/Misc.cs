// Replacement for Farseer Physics 2.x, written from the game's calls: types the game only names.
namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    /// <summary>Only the type of two fields that are never assigned.</summary>
    public class LinearSpring { }
}

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>Only the type of a field that is never assigned.</summary>
    public class InactivityController { }
}

namespace FarseerGames.FarseerPhysics.Mathematics
{
    /// <summary>Placeholder; the game only imports this namespace.</summary>
    public static class Calculator { }
}

namespace FarseerGames.FarseerPhysics.DebugViews
{
    /// <summary>Placeholder; the game only imports this namespace.</summary>
    public class PhysicsSimulatorView { }
}
