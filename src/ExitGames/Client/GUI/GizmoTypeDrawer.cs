using UnityEngine;

namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Draw Gizmos as cube or sphere. Useful to visualize network positions or what is send at a specific point in time.
    /// </summary>
    public class GizmoTypeDrawer 
    {
        /// <summary>
        /// size is the full edge or diameter: spheres get radius size*0.5, so size 2 gives a cube
        /// of edge 2 and a sphere of radius 1.
        /// </summary>
        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            Gizmos.color = color;
            // Unlisted types draw nothing.
            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one * size);
                    break;
                case GizmoType.Sphere:
                    Gizmos.DrawSphere(center, size*0.5f);
                    break;
                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;
                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size*0.5f);
                    break;
            }

        }
    }
}
