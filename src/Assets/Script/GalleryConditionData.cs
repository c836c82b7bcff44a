/*
 * Plain holder for the gallery unlock rules: eighteen slots in two groups of nine, each slot a
 * pair of ints. dataManager.loadG fills the fields from consecutive lines of a text resource in
 * declaration order, condition before count, and dataManager.galleryReveal reads each pair to
 * decide whether that slot's flag turns on.
 */
using UnityEngine;

public class GalleryConditionData
{
	#region CG00
    //CG00_S00
    public int condition00_00;
    public int count00_00;

    //CG00_S01
    public int condition00_01;
    public int count00_01;

    //CG00_s02
    public int condition00_02;
    public int count00_02;
    
    //cg00_s10
    public int condition00_10;
    public int count00_10;

    //CG00_S11
    public int condition00_11;
    public int count00_11;

    //CG00_S12
    public int condition00_12;
    public int count00_12;
    
    //cg00_s20
    public int condition00_20;
    public int count00_20;

    //CG00_S21
    public int condition00_21;
    public int count00_21;

    //CG00_S22
    public int condition00_22;
    public int count00_22;
    #endregion 

    #region CG01
    public int condition01_00;
    public int count01_00;

    //CG01_S01
    public int condition01_01;
    public int count01_01;

    //CG01_s02
    public int condition01_02;
    public int count01_02;
    
    //cg01_s10
    public int condition01_10;
    public int count01_10;

    //CG01_S11
    public int condition01_11;
    public int count01_11;

    //CG01_S12
    public int condition01_12;
    public int count01_12;
    
    //cg01_s20
    public int condition01_20;
    public int count01_20;

    //CG01_S21
    public int condition01_21;
    public int count01_21;

    //CG01_S22
    public int condition01_22;
    public int count01_22;
	#endregion
}
