// Stand-in for the Unity engine: a plain overhead view. A screen point maps to a ray straight down
// from the camera's height, a tenth of a unit to the pixel, the screen's centre (320, 240) under it.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position + new Vector3((position.x - 320) / 10, 0, (position.y - 240) / 10), new Vector3(0, -1, 0));
        }
    }
}
