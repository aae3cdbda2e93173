/*
 * Builds a boolean voxel grid around a center object and saves it as text. boundsInit sorts the
 * child objects into complex pieces, carve-out boxes, center and start, then sizes the grid.
 * Update then handles one complex piece at a time and fills one row of cells per frame. A cell is
 * set when, for every "out" plane of that piece, it lies on the same side as the piece's reference
 * child, so the grid ends up as the union of the pieces' regions. When all pieces are done,
 * setMiddleBounds clears boxes around each "in" object and fileRepository writes run-length counts
 * and the grid settings to files.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// 配置Border信息.
/// </summary>
public class BorderToolDifficult : MonoBehaviour
{

    /// <summary>
    /// complexList holds the pieces Update processes in order. outBoundsList is refilled with the
    /// current piece's "out" children before each piece is processed. inBoundsList holds the boxes
    /// carved out at the end.
    /// </summary>
    public List<GameObject> complexList = new List<GameObject>();
    public List<GameObject> outBoundsList = new List<GameObject>();
    public List<GameObject> inBoundsList = new List<GameObject>();

    /// <summary>
    /// These are sizes in world units. Each axis has value/scale+1 cells, with the remainder
    /// dropped by integer division, so the defaults give 7 height cells and 61 cells each for
    /// length and width.
    /// </summary>
    public int height = 60;
    public int length = 600;
    public int width = 600;
    public int scale = 10;

    public GameObject mapParent;
    public GameObject center;
    public GameObject compareCenter;
    public GameObject start;


    /// <summary>
    /// Indexed [height, length, width], which is [y, x, z]. Cells are only ever set to true while
    /// pieces are processed, and only cleared by setMiddleBounds.
    /// </summary>
    public bool[,,] boundsFlag;

    public GameObject trueObj;
    public GameObject falseObj;

    /// <summary>
    /// complexIndex is the piece Update is working on. Once it reaches complexList.Count, every
    /// piece is done.
    /// </summary>
    private int complexIndex = 0;
    private int displayCubeIndex = 0;

    /// <summary>
    /// getBoundsFlag false means Update must load the current piece's children on its next frame.
    /// isOver makes the final carve and the file writing run only once.
    /// </summary>
    private bool getBoundsFlag = false;
    private bool isOver = false;

    private bool isSetBoundsStart = false;
    /// <summary>
    /// A linear row counter for the current piece: row i is setBoundsCount / 61 and column j is
    /// setBoundsCount % 61 with the default sizes.
    /// </summary>
    private int setBoundsCount = 0;


    /// <summary>
    /// Must run before this component's first Update, which reads complexList[complexIndex]. The
    /// name tests run in order, so any name containing "in" anywhere (such as "point") goes to
    /// inBoundsList before the center, start or complex tests are tried. The "in" test is
    /// case-sensitive, and the later tests are not.
    /// </summary>
    public void boundsInit()
    {

        for (int m = 0; m < transform.childCount; m++)
        {
            if (transform.GetChild(m).name.Contains("in"))
            {
                inBoundsList.Add(transform.GetChild(m).gameObject);
            }
            else if (transform.GetChild(m).name.ToLower().Contains("center"))
            {
                center = transform.GetChild(m).gameObject;
            }
            else if (transform.GetChild(m).name.ToLower().Contains("start"))
            {
                start = transform.GetChild(m).gameObject;
            }
            else if (transform.GetChild(m).name.ToLower().Contains("complex"))
            {
                complexList.Add(transform.GetChild(m).gameObject);
            }
        }
        // Each dimension gets one extra cell, so both the lowest and the highest edge positions
        // are sampled. With the defaults the grid is 7×61×61 = 26047 cells.
        boundsFlag = new bool[height / scale + 1, length / scale + 1, width / scale + 1];
        isSetBoundsStart = true;

    }



    /// <summary>
    /// True when index lies in 0..length-1. The length parameter hides the length field here.
    /// </summary>
    public bool checkIndexRight(int index, int length)
    {
        return (index >= 0 && index < length);
    }

    /// <summary>
    /// For every set cell, places a copy of trueObj once for each of its six faces whose neighbour
    /// is unset or lies outside the grid. A cell with several exposed faces therefore gets several
    /// overlapping copies.
    /// </summary>
    public void packBounds()
    {
        trueObj.transform.localScale = new Vector3(scale, scale, scale);
        for (int i = 0; i <= height / scale; i++)
        {
            for (int j = 0; j <= length / scale; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    if (checkIndexRight(i + 1, height / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i + 1, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(i - 1, height / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i - 1, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(j + 1, length / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j + 1, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(j - 1, length / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j - 1, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(k + 1, width / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j, k + 1])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(k - 1, width / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j, k - 1])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject trueTemp = Instantiate(trueObj) as GameObject;
                            trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shows only the height layer given by index. Each set cell gets a trueObj copy named
    /// "i_j_ktrue" under a new "trueParent" object. An index outside 0..height/scale throws.
    /// </summary>
    public void showBounds(int index)
    {
        GameObject trueParent = new GameObject("trueParent");
        trueObj.transform.localScale = new Vector3(scale, scale, scale);
        for (int i = index; i <= index; i++)
        {

            for (int j = 0; j <= length / scale; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    if (boundsFlag[i, j, k])
                    {
                        GameObject trueTemp = Instantiate(trueObj) as GameObject;
                        trueTemp.transform.position = getThisIndexRightPosition(i, j, k);
                        trueTemp.name = i + "_" + j + "_" + k + "true";
                        trueTemp.transform.parent = trueParent.transform;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Writes the bounds file, then the config file, then calls the map step, which does nothing.
    /// </summary>
    public void fileRepository()
    {

        repositoryBoundsMessage();
        repositoryConfigMessage();

        repositoryMapMessage();
        print("storage over!");
    }

    /// <summary>
    /// Turns grid indices into a world position centred on center, using the same formula as
    /// setBounds. With the defaults and center at the origin, (i=1, j=30, k=0) gives (0, -20,
    /// -300). -length/2 uses integer division, so odd sizes drop half a unit.
    /// </summary>
    public Vector3 getThisIndexRightPosition(int i, int j, int k)
    {
        float tempX = -length / 2 + center.transform.position.x + scale * j;
        float tempY = -height / 2 + center.transform.position.y + scale * i;
        float tempZ = -width / 2 + center.transform.position.z + scale * k;
        return new Vector3(tempX, tempY, tempZ);
    }

    public void printSetBoundsProgress()
    {
        // Prints only when setBoundsCount has just crossed a multiple of length/scale+1. At 61
        // with the defaults, 1 > 0 and it prints nowCount 1. At 0, C# truncation makes -1/61 equal
        // 0, so nothing prints.
        if (setBoundsCount / (length / scale + 1) > (setBoundsCount - 1) / (length / scale + 1))
        {
            print("allComplexIndex " + complexList.Count + "  complexIndex " + complexIndex + " allCount " + (height / scale + 1) + " nowCount " + (setBoundsCount / (length / scale + 1)));
        }
    }
    /// <summary>
    /// Each call handles exactly one (i, j) row and all of its k cells. Spreading the work over
    /// frames through Update keeps any single frame short.
    /// </summary>
    public void setBounds()
    {
        int start = setBoundsCount / (length / scale + 1);
        int end = setBoundsCount % (length / scale + 1);
        for (int i = start; i < start + 1; i++)
        {
            for (int j = end; j < end + 1; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    float tempX = -length / 2 + center.transform.position.x + scale * j;
                    float tempY = -height / 2 + center.transform.position.y + scale * i;
                    float tempZ = -width / 2 + center.transform.position.z + scale * k;

                    Vector3 tempV3 = new Vector3(tempX, tempY, tempZ);

                    bool isInBounds = true;
                    for (int m = 0; m < outBoundsList.Count; m++)
                    {
                        // The test is done in each plane's local space, where its local x = 0 is
                        // the dividing plane. The cell counts as inside only if it is not on the
                        // opposite side from compareCenter. A product of 0, from either point
                        // lying on the plane, still counts as inside.
                        Vector3 myPosition = outBoundsList[m].transform.InverseTransformPoint(tempV3);
                        Vector3 compareCenterPoint = outBoundsList[m].transform.InverseTransformPoint(compareCenter.transform.position);

                        if (myPosition.x * compareCenterPoint.x < 0)
                        {
                            isInBounds = false;
                        }
                    }
                    if (isInBounds)
                    {
                        // Only sets cells and never clears them, so cells set by earlier pieces
                        // stay set and the result is a union.
                        boundsFlag[i, j, k] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each "in" object, converts its position into grid indices and its half-size into cells
    /// with a one-cell margin. It then clears every in-range cell within that many cells of the
    /// centre in all eight sign combinations, which gives a box. For example, localScale.x 40 with
    /// scale 10 gives 40/2/10+1 = 3, so x cells centerX-3..centerX+3 are cleared. It uses
    /// localScale, so the size is taken as if the object were a unit cube with no scaled parent.
    /// </summary>
    public void setMiddleBounds()
    {
        for (int i = 0; i < inBoundsList.Count; i++)
        {
            Vector3 tempCenter = inBoundsList[i].transform.position;
            Vector3 tempScale = inBoundsList[i].transform.localScale;
            // The (int) cast truncates toward zero, so positions just below the grid's lower edge
            // map to index 0 instead of a negative index.
            int centerYIndex = (int)((tempCenter.y + height / 2 - center.transform.position.y) / scale);
            int centerXIndex = (int)((tempCenter.x + length / 2 - center.transform.position.x) / scale);
            int centerZIndex = (int)((tempCenter.z + width / 2 - center.transform.position.z) / scale);
            int scaleYIndex = (int)(tempScale.y / 2 / scale) + 1;
            int scaleXIndex = (int)(tempScale.x / 2 / scale) + 1;
            int scaleZIndex = (int)(tempScale.z / 2 / scale) + 1;
            for (int m = 0; m <= scaleYIndex; m++)
            {
                for (int n = 0; n <= scaleXIndex; n++)
                {
                    for (int o = 0; o <= scaleZIndex; o++)
                    {
                        if (checkIndexRight(centerYIndex + m, height / scale + 1) && checkIndexRight(centerXIndex + n, length / scale + 1) && checkIndexRight(centerZIndex + o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex + m, centerXIndex + n, centerZIndex + o] = false;
                        }
                        if (checkIndexRight(centerYIndex + m, height / scale + 1) && checkIndexRight(centerXIndex + n, length / scale + 1) && checkIndexRight(centerZIndex - o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex + m, centerXIndex + n, centerZIndex - o] = false;
                        }
                        if (checkIndexRight(centerYIndex + m, height / scale + 1) && checkIndexRight(centerXIndex - n, length / scale + 1) && checkIndexRight(centerZIndex - o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex + m, centerXIndex - n, centerZIndex - o] = false;
                        }
                        if (checkIndexRight(centerYIndex + m, height / scale + 1) && checkIndexRight(centerXIndex - n, length / scale + 1) && checkIndexRight(centerZIndex + o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex + m, centerXIndex - n, centerZIndex + o] = false;
                        }
                        if (checkIndexRight(centerYIndex - m, height / scale + 1) && checkIndexRight(centerXIndex - n, length / scale + 1) && checkIndexRight(centerZIndex - o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex - m, centerXIndex - n, centerZIndex - o] = false;
                        }
                        if (checkIndexRight(centerYIndex - m, height / scale + 1) && checkIndexRight(centerXIndex - n, length / scale + 1) && checkIndexRight(centerZIndex + o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex - m, centerXIndex - n, centerZIndex + o] = false;
                        }
                        if (checkIndexRight(centerYIndex - m, height / scale + 1) && checkIndexRight(centerXIndex + n, length / scale + 1) && checkIndexRight(centerZIndex - o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex - m, centerXIndex + n, centerZIndex - o] = false;
                        }
                        if (checkIndexRight(centerYIndex - m, height / scale + 1) && checkIndexRight(centerXIndex + n, length / scale + 1) && checkIndexRight(centerZIndex + o, width / scale + 1))
                        {
                            boundsFlag[centerYIndex - m, centerXIndex + n, centerZIndex + o] = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Run-length encodes the grid in i, j, k order, with k changing fastest. Runs alternate in
    /// value, starting with the value of boundsFlag[0,0,0], and only the counts are written. For
    /// example, false, false, true, true, true, false is written as 2, 3, 1 joined by the
    /// separator. The counts always add up to the cell count.
    /// </summary>
    public void repositoryBoundsMessage()
    {
        StreamWriter sw = File.CreateText(GlobalDefineData.BOUNDS_STORAGE_PATH + GunshipGameData.mapIndex + "_bounds.txt");
        string willStorageStr = string.Empty;
        bool checkBool = boundsFlag[0, 0, 0];
        int sameNum = 0;
        for (int i = 0; i <= height / scale; i++)
        {
            for (int j = 0; j <= length / scale; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    if (checkBool == boundsFlag[i, j, k])
                    {
                        sameNum++;
                    }
                    else
                    {
                        willStorageStr += sameNum + GlobalDefineData.VERTICAL_SPERTATE_STR;
                        sameNum = 1;
                        checkBool = boundsFlag[i, j, k];
                    }
                }
            }
        }
        // The final run is never closed inside the loop, so it is appended here.
        willStorageStr += sameNum;
        sw.Write(willStorageStr);
        sw.Close();
    }
    public void repositoryConfigMessage()
    {
        // Stores, in this order, what getThisIndexRightPosition needs to turn indices back into
        // positions: center, height, length, width, scale.
        StreamWriter sw = File.CreateText(GlobalDefineData.BOUNDS_STORAGE_PATH + GunshipGameData.mapIndex + "_config.txt");
        // The Vector3 value is written with Vector3.ToString, which rounds to one decimal
        // place, so center is stored with only that precision.
        string willStorageStr =
                center.transform.position +
                GlobalDefineData.VERTICAL_SPERTATE_STR +
              height +
                GlobalDefineData.VERTICAL_SPERTATE_STR +
                length +
                GlobalDefineData.VERTICAL_SPERTATE_STR +
                width +
                GlobalDefineData.VERTICAL_SPERTATE_STR +
                scale;
        sw.Write(willStorageStr);
        sw.Close();

    }
    public void repositoryMapMessage()
    {
    }

    /// <summary>
    /// Works as a staged loop across frames. It loads a piece, fills one row per frame until every
    /// (i, j) row is done, moves to the next piece, and after the last piece carves and saves once.
    /// </summary>
    void Update()
    {
        if (!getBoundsFlag)
        {
            outBoundsList.Clear();
            for (int k = 0; k < complexList[complexIndex].transform.GetChildCount(); k++)
            {
                if (complexList[complexIndex].transform.GetChild(k).name.Contains("out"))
                {
                    outBoundsList.Add(complexList[complexIndex].transform.GetChild(k).gameObject);
                }
                else
                {
                    // Every child whose name lacks "out" is assigned here, so the last such child
                    // becomes compareCenter.
                    compareCenter = complexList[complexIndex].transform.GetChild(k).gameObject;
                }
            }
            getBoundsFlag = true;
            isSetBoundsStart = true;
            setBoundsCount = 0;
        }
        if (isSetBoundsStart)
        {
            setBounds();
            printSetBoundsProgress();
            setBoundsCount++;
            // With the defaults a piece takes 7×61 = 427 frames. getBoundsFlag is only reset while
            // pieces remain, so after the last one no further loading happens.
            if (setBoundsCount >= (height / scale + 1) * (length / scale + 1))
            {
                isSetBoundsStart = false;
                complexIndex++;
                if (complexIndex < complexList.Count)
                {
                    getBoundsFlag = false;
                }
            }
        }

        // Also runs at once if complexList.Count were 0 at this point. That case is never reached,
        // because the loading step above indexes complexList[0] first.
        if (complexIndex >= complexList.Count && !isOver)
        {
            isOver = true;
            setMiddleBounds();
            fileRepository();
        }
    }
}
