/*
 * Declares an undoable drawing command. Execute and Undo are paired, SaveToString serializes the
 * command, and the two IDs name its kind and its target part.
 */
using Assets.Scripts.Interface;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 可撤销的画图命令；SaveToString的结果按GetCmdID写入命令日志
    /// </summary>
    public interface ICmd
    {
        void Execute();

        void Undo();

        string SaveToString();

        int GetCmdID();

        int GetTargetID();

        CCBase GetCCBase();
    }
}
