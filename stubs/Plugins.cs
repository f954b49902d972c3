/*
 * Stand-ins for the two plug-in components the game scripts use: Anima2D's SpriteMeshAnimation
 * (the face's frame) and cakeslice's Outline (an outline colour index, drawn only while enabled).
 */
namespace Anima2D
{
    public class SpriteMeshAnimation : UnityEngine.Behaviour
    {
        public int frame;
    }
}

namespace cakeslice
{
    public class Outline : UnityEngine.Behaviour
    {
        public int color;
    }
}
