/*
 * The kinds of task a level chains together; every task list ends with none.
 */
public enum Task
{
    CrusherMove,
    CrusherCrush,
    CraneOperate,
    CarMove,
    DumperMove,
    none
}
