// Stand-in for the SimpleJSON library: iCloudSaveManager only imports its namespace and calls nothing in it.
namespace SimpleJSON
{
    public class JSONNode
    {
    }
}
