namespace XPCLR
{
    /// <summary>
    /// What the module validation assistant restores and reports as changed. Each page names a
    /// state its own way, so the names of one state are aliases of one value.
    /// </summary>
    public enum CHANGE_MODULE
    {
        CMW_CM_NO_CHANGE = 0,
        ANALYTICAL_MODULE_CHANGED = 1,
        COMPLETE_MODULE = ANALYTICAL_MODULE_CHANGED,
        CC_SERIES_CHANGE = ANALYTICAL_MODULE_CHANGED,
        RESTORE_CONFIG_OPERATOR_PANEL = 2,
        MEASUREMENT_MODULE = RESTORE_CONFIG_OPERATOR_PANEL,
        MODULE_VALIDATE = RESTORE_CONFIG_OPERATOR_PANEL,
        RESTORE_CONFIG_ANALYTICAL_MODULE = 3,
        MODULE_CHANGE = RESTORE_CONFIG_ANALYTICAL_MODULE
    }

    /// <summary>
    /// Why the host started the assistant; started for the other module it has four steps.
    /// </summary>
    public enum XP_MODULE_VAL_START_STATUS
    {
        XP_MVA_COMP_MODULE_STARTED = 0,
        OP_ANALYTICAL_MOD_CHANGED = 1,
        XP_MVA_OTHER_MODULE_STARTED = 2,
        ENUM_MODULE_VAL_START_FROM_RUN = XP_MVA_OTHER_MODULE_STARTED,
        GC_CONFIG_EXISTS = XP_MVA_OTHER_MODULE_STARTED
    }

    /// <summary>
    /// How the assistant closed; the value written to change_module_finish.
    /// </summary>
    public enum CMW_FINISH_STATUS
    {
        CMW_CM_CANCEL = 0,
        CMW_CM_FINISHED = 1,
        CMW_FINISH_NORMAL = CMW_CM_FINISHED,
        CMW_CM_CLOSED = 2,
        CMW_FINISH_TIMEOUT = 3,
        CMW_FINISH_TIMEDOUT = CMW_FINISH_TIMEOUT,
        CMW_PAGE_TIMEOUT = CMW_FINISH_TIMEOUT
    }
}
