/*
 * Process-wide access point. Scene, EventSystem and Hotfix are created on first read and kept in
 * static fields. Close disposes the scene and clears all three, so the next read builds fresh
 * instances. The new EventSystem has no systems until Add runs again.
 */
namespace ETModel
{
    public static class Game
    {
        private static Scene scene;
        private static EventSystem eventSystem;
        private static Hotfix hotfix;

        public static Scene Scene
        {
            get
            {
                return scene ?? (scene = new Scene());
            }
        }

        public static EventSystem EventSystem
        {
            get
            {
                return eventSystem ?? (eventSystem = new EventSystem());
            }
        }

        public static Hotfix Hotfix
        {
            get
            {
                return hotfix ?? (hotfix = new Hotfix());
            }
        }

        public static void Close()
        {
            scene?.Dispose();
            scene = null;
            eventSystem = null;
            hotfix = null;
        }
    }
}
