/// <summary>
/// 用户信息，由app传入
/// </summary>
public class SceneLoad
{
    //用户token
    public static string Tokenname = string.Empty;
    //app名称，请求题目时作为subject上传
    public static string AppName = string.Empty;
}
