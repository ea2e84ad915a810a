namespace aldator
{
    /// <summary>
    /// 鼠标所在的节点
    /// </summary>
    public class MouseSetNode
    {
    }
}
