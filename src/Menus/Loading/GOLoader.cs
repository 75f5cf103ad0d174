namespace TalreLin.Geometry.Menus.Loading
{
    public class GOLoader
    {
        /// <summary>
        /// True while a scene is loading.
        /// </summary>
        public static bool m_IsLoading = false;
    }
}
