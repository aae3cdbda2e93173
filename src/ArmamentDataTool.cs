/*
 * While a game is running, draws a grid of editable fields for the first five entries of
 * controler.so_weapon.soWeaponList: speed, interval time and frequency count. Each GUI pass writes
 * the parsed field text straight back into that entry's weaponProperty.
 */
using UnityEngine;

public class ArmamentDataTool : MonoBehaviour
{
    public SO_Controler controler;

    void OnGUI()
    {
        if (GunshipGameData.isGameStart)
        {
            GUI.Label(new Rect(550, 70, 50, 20), "buttle");
            GUI.Label(new Rect(550, 110, 50, 20), "missle");
            GUI.Label(new Rect(550, 150, 50, 20), "line");
            GUI.Label(new Rect(550, 190, 50, 20), "track");
            GUI.Label(new Rect(550, 230, 50, 20), "rocket");
            GUI.Label(new Rect(600, 30, 100, 20), "speed");
            GUI.Label(new Rect(660, 30, 100, 20), "inverTime");
            GUI.Label(new Rect(740, 30, 100, 20), "freCount");
            // Row i sits 40 pixels below the previous row, starting at y 70, in line with the five
            // fixed labels; the list must hold at least five entries.
            for (int i = 0; i < 5; ++i)
            {
                // Each field shows the current value as text, and the parsed result of whatever is
                // typed replaces that value at once.
                controler.so_weapon.soWeaponList[i].weaponProperty.speed = All_Powerful_Func.parseStrToFloat(GUI.TextArea(new Rect(600, 70 + i * 40, 50, 20), controler.so_weapon.soWeaponList[i].weaponProperty.speed + string.Empty));
                controler.so_weapon.soWeaponList[i].weaponProperty.intervalTime = All_Powerful_Func.parseStrToFloat(GUI.TextArea(new Rect(670, 70 + i * 40, 50, 20), controler.so_weapon.soWeaponList[i].weaponProperty.intervalTime + string.Empty));
                controler.so_weapon.soWeaponList[i].weaponProperty.freCount = All_Powerful_Func.parseStrToInt(GUI.TextArea(new Rect(730, 70 + i * 40, 50, 20), controler.so_weapon.soWeaponList[i].weaponProperty.freCount + string.Empty));
            }
        } 
    }
}
