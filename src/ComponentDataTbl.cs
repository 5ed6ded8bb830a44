/*
 * Holds one component's name, calibration concentration unit, concentration and its uncertainty,
 * with text fields empty and numbers zero.
 */
using System;
using System.Windows.Forms;
using XPCLR;

public class ComponentDataTbl
{
    public String strComponentName;
    public String strCalibConcUnit;
    public float fCalibConc;
    public float fCalibConcUncertainty;

    public ComponentDataTbl()
    {
        strComponentName = "";
        strCalibConcUnit = "";
        fCalibConc = 0f;
        fCalibConcUncertainty = 0f;
    }
};
