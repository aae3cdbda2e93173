/*
 * Builds a voxel occupancy grid around a level from marker child objects and saves it as text.
 * boundsInit sorts the children into out-bound planes, in-bound boxes and a center. It sizes the
 * grid from paired planes and sets isSetBoundsStart, which Update watches. Update then calls
 * setBounds to mark each sample point lying on the center's side of every out-bound plane, one
 * height-length column per frame in split mode. Afterwards setMiddleBounds clears cells inside the
 * in-bound boxes and fileRepository writes the result. Grid indices are ordered [height, length,
 * width] and map to world y, x and z around center, spaced by scale.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The object must have a parent, because the progress log and the output file names are built from
/// transform.parent.name.
/// </summary>
public class BorderToolEasy : MonoBehaviour
{

    public GameObject mapParent;
    public GameObject center;
    /// <summary>
    /// Each entry acts as a plane through its position, perpendicular to its local X axis, in
    /// setBounds. Entries whose names contain height, width or length also size the grid.
    /// boundsInit appends to this list without clearing it.
    /// </summary>
    public List<GameObject> outBoundsList = new List<GameObject>();
    /// <summary>
    /// Each entry acts as a box sized by its localScale and turned by its rotation, as tested in
    /// isInBoundsList.
    /// </summary>
    public List<GameObject> inBoundsList = new List<GameObject>();
    /// <summary>
    /// These are full spans in world units and are replaced by setLengthWidthHeigth. Each axis gets
    /// span / scale + 1 samples, for example 600 / 10 + 1 = 61.
    /// </summary>
    public int height = 60;
    public int length = 600;
    public int width = 600;
    /// <summary>
    /// World spacing between samples, and also the size given to spawned cubes.
    /// </summary>
    public int scale = 10;
    /// <summary>
    /// When true, setBounds fills one column per call from Update. When false, it fills the whole
    /// grid in one call.
    /// </summary>
    private bool isSperate = true;
    /// <summary>
    /// True marks a sample on the center's side of all out-bound planes that is not inside any
    /// in-bound box.
    /// </summary>
    public bool[,,] boundsFlag;
    public GameObject trueObj;
    public GameObject falseObj;
    /// <summary>
    /// Defaults to false. When true, setMiddleBounds spawns a cube for every remaining true cell.
    /// </summary>
    private bool initCube;
    /// <summary>
    /// Set by boundsInit and cleared by Update once sampling ends, so the finishing steps run only
    /// once.
    /// </summary>
    private bool isSetBoundsStart = false;

    /// <summary>
    /// Number of columns sampled so far. It is decoded as a layer index (count / (length/scale+1))
    /// and a length index (count % (length/scale+1)).
    /// </summary>
    private int setBoundsCount = 0;

    /// <summary>
    /// Needs a center child and paired height, width and length planes among the children, since
    /// setLengthWidthHeigth reads them straight away. Call it once before Update can do any work.
    /// </summary>
    public void boundsInit()
    { 
        for (int i = 0; i < transform.childCount; i++) 
        {
            // The "out" and "in" tests are case-sensitive and run in that order, so a name
            // containing both goes to outBoundsList. Only the center test lowercases the name.
            if (transform.GetChild(i).name.Contains("out"))
            {
                outBoundsList.Add(transform.GetChild(i).gameObject);
            }
            else if (transform.GetChild(i).name.Contains("in"))
            {
                inBoundsList.Add(transform.GetChild(i).gameObject);
            }
            else if (transform.GetChild(i).name.ToLower().Contains("center"))
            {
                center = transform.GetChild(i).gameObject;
            }
        }
        // Must run before the allocation below, because it overwrites height, length and width.
        setLengthWidthHeigth();
        // The +1 keeps both ends of each span. For example, height 180 with scale 10 gives 19
        // layers, indices 0 to 18.
        boundsFlag = new bool[height / scale + 1, length / scale + 1, width / scale + 1];
        isSetBoundsStart = true;

    }

    /// <summary>
    /// True for 0 &lt;= index &lt; length. Here length is the count of samples on one axis, not the
    /// length field.
    /// </summary>
    public bool checkIndexRight(int index,int length) 
    { 
        return index >=0 && index < length;
    }

    /// <summary>
    /// Spawns a trueObj at a true cell once for each of its six neighbours that is false or lies
    /// outside the grid. Only surface cells get cubes, and a cell exposed on several faces gets
    /// several overlapping copies at the same position.
    /// </summary>
    public void packBounds()
    {
		trueObj.transform.localScale = new Vector3 (scale, scale, scale);
        for (int i = 0; i <= height/scale;i++ ) 
        {
            for (int j = 0; j <= length / scale; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    // A cell on the top layer has no neighbour above, so if it is true it counts
                    // as exposed on that face. The same holds for every other edge in the branches
                    // below.
                    if (checkIndexRight(i + 1, height / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i + 1, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else 
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(i - 1, height / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i - 1, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }

                    if (checkIndexRight(j + 1, length / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j + 1, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(j - 1, length / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j - 1, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }

                    if (checkIndexRight(k + 1, width / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j, k + 1])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    if (checkIndexRight(k - 1, width / scale + 1))
                    {
                        if (boundsFlag[i, j, k] && !boundsFlag[i, j, k - 1])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                    else
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Writes the bounds file and then the config file, then logs completion under the parent's
    /// name.
    /// </summary>
    public void fileRepository() 
    {
        repositoryBoundsMessage();
        reponsitoryConfigMessage();
        repositoryMapMessage();
        print(transform.parent.name  +" is storage over!");
    }
    /// <summary>
    /// Converts a grid index to a world point: j along x, i along y, k along z, starting half a
    /// span below center. Example: center x 0, length 600, scale 10 gives -300 for j 0 and 300 for
    /// j 60. Spans from setLengthWidthHeigth are multiples of ten, so the integer halving is exact.
    /// </summary>
    public Vector3 getThisIndexRightPosition(int i,int j,int k) 
    {
        float x = - length / 2 + center.transform.position.x + scale * j;
        float y = -height / 2 + center.transform.position.y + scale * i;
        float z = -width / 2 + center.transform.position.z + scale * k;
        return new Vector3(x, y, z);
    }
    /// <summary>
    /// Arguments are (length index, height index, width index), unlike boundsFlag's [height,
    /// length, width] order. The point is built with the same formula as getThisIndexRightPosition.
    /// </summary>
    public bool isInBoundsList(int x,int y,int z,GameObject inBounds)
    {
        Vector3 position = new Vector3(- length / 2 + center.transform.position.x + scale * x, 
            -height / 2 + center.transform.position.y + scale * y, -width / 2 + center.transform.position.z + scale * z);
        // InverseTransformDirection removes only rotation, so the offset stays in world units and
        // is compared with half the localScale on each axis. Points exactly on a face count as
        // inside.
        Vector3 local = inBounds.transform.InverseTransformDirection(position - inBounds.transform.position);
        if (Mathf.Abs(local.x) <= inBounds.transform.localScale.x / 2 && Mathf.Abs(local.y) <= inBounds.transform.localScale.y / 2
            && Mathf.Abs(local.z) <= inBounds.transform.localScale.z / 2)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Logs only when setBoundsCount is a positive multiple of length/scale+1, that is, when the
    /// integer quotient steps up. With 61 columns per layer, 61 / 61 = 1 beats 60 / 61 = 0 and
    /// layer 1 is printed. At 0, -1 / 61 truncates to 0, so nothing prints.
    /// </summary>
    public void printSetBoundsProgress() 
    {
        if (setBoundsCount / (length / scale + 1) > (setBoundsCount - 1) / (length / scale + 1))
        {
            print(transform.parent.name + " : allCount " + (height / scale + 1) + " nowCount " + (setBoundsCount / (length / scale + 1)));
        }
    }
    
    /// <summary>
    /// 判断现在在那个体素中 _ _
    /// </summary>
    public void setBounds() 
    {
        // In split mode both outer loops run exactly once, for the column picked by
        // setBoundsCount. Example with 61 length samples: a count of 130 gives layer i = 2 and
        // length index j = 8, and every k from 0 to width/scale is sampled.
        if (isSperate) 
        {
            int allcount = setBoundsCount / (length / scale + 1);//单位长度分割次数
            int nowcount = setBoundsCount % (length / scale + 1);//现在每长度的增量
            for (int i = allcount; i < allcount + 1; i++) 
            {
                for (int j = nowcount; j < nowcount + 1; j++) 
                {
                    for (int k = 0; k <= width / scale; k++)
                    {
                        float x = -length / 2 + center.transform.position.x + scale * j;
                        float y = -height / 2 + center.transform.position.y + scale * i;
                        float z = -width / 2 + center.transform.position.z + scale * k;
                        Vector3 index = new Vector3(x, y, z);

                        // Starts true and becomes false once the point and center lie on opposite
                        // sides of any plane. So true means the point is on center's side of every
                        // out-bound plane, or on one of them.
                        bool isOutBounds = true;
                        for (int t = 0; t < outBoundsList.Count; t++)
                        {
                            // Only the sign of local.x is used. Each out-bound object divides
                            // space at its position along its own local X axis.
                            Vector3 local = outBoundsList[t].transform.InverseTransformPoint(index);
                            Vector3 localCenter = outBoundsList[t].transform.InverseTransformPoint(center.transform.position);
                            // Values within 0.1 local units of the plane are snapped to zero,
                            // which makes the product zero rather than negative. A sample lying on
                            // a plane therefore stays true, and the same snap is applied to
                            // center.
                            if (local.x <= 0.1f && local.x >= -0.1f)
                            {
                                local = new Vector3(0, 0, 0);
                            }
                            if (localCenter.x <= 0.1f && localCenter.x >= -0.1f)
                            {
                                localCenter = new Vector3(0, 0, 0);
                            }
                            if (localCenter.x * local.x < 0) 
                            {
                                isOutBounds = false;
                            }
                        }
                        if (isOutBounds)
                        {
                            boundsFlag[i, j, k] = true;
                        }
                        else 
                        {
                            boundsFlag[i, j, k] = false;
                        }
                      
                    }
                }
            }
        }
        else 
        {
            // Non-split mode fills every layer and column in one call. It has no 0.1 snap, so only
            // an exact zero product counts as lying on a plane.
            for (int i = 0; i <= height / scale; i++)
            {
                for (int j = 0; j <= length / scale; j++)
                {
                    for (int k = 0; k <= width / scale; k++)
                    {
                        float x = -length / 2 + center.transform.position.x + scale * j;
                        float y = -height / 2 + center.transform.position.y + scale * i;
                        float z = -width / 2 + center.transform.position.z + scale * k;
                        Vector3 index = new Vector3(x, y, z);
                        bool isOutBounds = true;
                        for (int t = 0; t < outBoundsList.Count; t++)
                        {
                            Vector3 local = outBoundsList[t].transform.InverseTransformPoint(index);
                            if (outBoundsList[t].transform.InverseTransformPoint(center.transform.position).x * local.x < 0)
                            {
                                isOutBounds = false;
                            }
                        }
                        if (isOutBounds)
                        {
                            boundsFlag[i, j, k] = true;
                        }
                        else 
                        {
                            boundsFlag[i, j, k] = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each axis needs at least two out-bound children whose lowercased names contain the axis
    /// word. The first one found becomes big and the last one found becomes small; with fewer than
    /// two, small stays null and the subtraction throws. Height uses y, width uses z and length
    /// uses x.
    /// </summary>
    public void setLengthWidthHeigth() 
    {
      
        Transform big = null;
        Transform small = null;
        for (int i = 0; i < outBoundsList.Count;i++) 
        {
            if (outBoundsList[i].name.ToLower().Contains("height"))
            {
                if (big == null)
                {
                    big = outBoundsList[i].transform;
                }
                else
                {
                    small = outBoundsList[i].transform;
                }
            }
        }
        float high = big.transform.position.y - small.transform.position.y;
        // Center moves to the midpoint of the pair on this axis. Because small + (big - small) / 2
        // is the midpoint either way, it does not matter which plane is higher.
        center.transform.position = new Vector3(center.transform.position.x, small.transform.position.y + high / 2, center.transform.position.z);
        // The gap is rounded down to tens and a 60-unit margin is added. A gap of 123 gives
        // (int)(12.3 + 6) = 18, so height 180; Mathf.Abs makes a negative gap work the same way.
        height = (int)(Mathf.Abs(high / 10) + 6) * 10;
        big = null;
        small = null;
        for (int i = 0; i < outBoundsList.Count; i++)
        {
            if (outBoundsList[i].name.ToLower().Contains("width"))
            {
                if (big == null)
                {
                    big = outBoundsList[i].transform;
                }
                else
                {
                    small = outBoundsList[i].transform;
                }
            }
        }
        high = big.transform.position.z - small.transform.position.z;
        center.transform.position = new Vector3(center.transform.position.x, center.transform.position.y, small.transform.position.z + high / 2);
        width = (int)(Mathf.Abs(high / 10) + 6) * 10;
        big = null;
        small = null;
        for (int i = 0; i < outBoundsList.Count; i++)
        {
            if (outBoundsList[i].name.ToLower().Contains("length"))
            {
                if (big == null)
                {
                    big = outBoundsList[i].transform;
                }
                else
                {
                    small = outBoundsList[i].transform;
                }
            }
        }
        high = big.transform.position.x - small.transform.position.x;
        center.transform.position = new Vector3(small.transform.position.x + high / 2, center.transform.position.y, center.transform.position.z);
        length = (int)(Mathf.Abs(high / 10) + 6) * 10;
    }

    /// <summary>
    /// Runs only after setBounds has filled the whole grid. It clears every cell lying inside any
    /// in-bound box, then optionally draws the remaining true cells.
    /// </summary>
    public void setMiddleBounds() 
    {
        for (int i = 0; i < inBoundsList.Count; i++)
        {
            Vector3 pos = inBoundsList[i].transform.position;
            Vector3 scans = inBoundsList[i].transform.localScale;
            // Inverse of getThisIndexRightPosition, truncated by the int cast. It gives the cell
            // index of the box's position on each axis, possibly outside the grid.
            int indexHeight = (int)((pos.y + height / 2 - center.transform.position.y) / scale);
            int indexLength = (int)((pos.x + length / 2 - center.transform.position.x) / scale);
            int indexWidth = (int)((pos.z + width / 2 - center.transform.position.z) / scale);
            // Half the box size in cells, plus one. With scale 10 and localScale.y 20 this gives
            // 20 / 2 / 10 + 1 = 2.
            int countHeight = (int)(scans.y / 2 / scale) + 1;
            int countLength = (int)(scans.x / 2 / scale) + 1;
            int countWidth = (int)(scans.z / 2 / scale) + 1;
            int translationIndex = 0;
            if (countHeight > translationIndex) 
            {
                translationIndex = countHeight;
            }
            if (countLength > translationIndex)
            {
                translationIndex = countLength;
            }
            if (countWidth > translationIndex)
            {
                translationIndex = countWidth;
            }
            // The largest count plus two becomes one search radius shared by all three axes. With
            // scale 10 and localScale (40, 20, 100), the counts are 3, 2 and 6, so the radius is
            // 8.
            translationIndex += 2;
            for (int j = 0; j <= translationIndex; j++)
            {
                for (int k = 0; k <= translationIndex; k++)
                {
                    for (int t = 0; t <= translationIndex; t++)
                    {
                        // The eight branches cover every sign combination of the j, k and t
                        // offsets, so the scan spans -radius to +radius around the box's cell.
                        // Zero offsets only repeat a cell. The range checks come first and &&
                        // stops at the first false one, so isInBoundsList and the array see only
                        // valid indices.
                        if (checkIndexRight(indexHeight + j, height / scale + 1) && checkIndexRight(indexLength + k, length / scale + 1) && checkIndexRight(indexWidth + t, width / scale + 1) 
                            && isInBoundsList(indexLength + k, indexHeight + j, indexWidth + t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight + j, indexLength + k, indexWidth + t] = false;
                        }
                        if (checkIndexRight(indexHeight + j, height / scale + 1) && checkIndexRight(indexLength + k, length / scale + 1) && checkIndexRight(indexWidth - t, width / scale + 1)
                            && isInBoundsList(indexLength + k, indexHeight + j, indexWidth - t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight + j, indexLength + k, indexWidth - t] = false;
                        }
                        if (checkIndexRight(indexHeight + j, height / scale + 1) && checkIndexRight(indexLength - k, length / scale + 1) && checkIndexRight(indexWidth - t, width / scale + 1)
                            && isInBoundsList(indexLength - k, indexHeight + j, indexWidth - t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight + j, indexLength - k, indexWidth - t] = false;
                        }
                        if (checkIndexRight(indexHeight + j, height / scale + 1) && checkIndexRight(indexLength - k, length / scale + 1) && checkIndexRight(indexWidth + t, width / scale + 1)
                            && isInBoundsList(indexLength - k, indexHeight + j, indexWidth + t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight + j, indexLength - k, indexWidth + t] = false;
                        }
                        if (checkIndexRight(indexHeight - j, height / scale + 1) && checkIndexRight(indexLength - k, length / scale + 1) && checkIndexRight(indexWidth - t, width / scale + 1)
                            && isInBoundsList(indexLength - k, indexHeight - j, indexWidth - t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight - j, indexLength - k, indexWidth - t] = false;
                        }
                        if (checkIndexRight(indexHeight - j, height / scale + 1) && checkIndexRight(indexLength - k, length / scale + 1) && checkIndexRight(indexWidth + t, width / scale + 1)
                            && isInBoundsList(indexLength - k, indexHeight - j, indexWidth + t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight - j, indexLength - k, indexWidth + t] = false;
                        }
                        if (checkIndexRight(indexHeight - j, height / scale + 1) && checkIndexRight(indexLength + k, length / scale + 1) && checkIndexRight(indexWidth - t, width / scale + 1)
                            && isInBoundsList(indexLength + k, indexHeight - j, indexWidth - t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight - j, indexLength + k, indexWidth - t] = false;
                        }
                        if (checkIndexRight(indexHeight - j, height / scale + 1) && checkIndexRight(indexLength + k, length / scale + 1) && checkIndexRight(indexWidth + t, width / scale + 1)
                            && isInBoundsList(indexLength + k, indexHeight - j, indexWidth + t, inBoundsList[i]))
                        {
                            boundsFlag[indexHeight - j, indexLength + k, indexWidth + t] = false;
                        }
                    }
                }
            }
        }
        // Cubes are parented under a new trueParent object and named by their indices, so the
        // drawn grid can be inspected or removed as one.
        if (initCube)
        {
            GameObject trueParent = new GameObject("trueParent");
            trueObj.transform.localScale = new Vector3(scale, scale, scale);
            for (int i = 0; i <= height / scale; i++)
            {
                for (int j = 0; j <= length / scale; j++)
                {
                    for (int k = 0; k <= width / scale; k++)
                    {
                        if (boundsFlag[i, j, k])
                        {
                            GameObject temp = Instantiate(trueObj) as GameObject;
                            temp.transform.position = getThisIndexRightPosition(i, j, k);
                            temp.name = i + "_" + j + "_" + k + "true";
                            temp.transform.parent = trueParent.transform;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Run-length encodes boundsFlag in loop order, with width changing fastest, and writes only
    /// the run lengths joined by VERTICAL_SPERTATE_STR. The first run has boundsFlag[0,0,0]'s value
    /// and later runs alternate, but that starting value is not written. Example: false, false,
    /// true, true, true, false gives 2, 3, 1.
    /// </summary>
    public void repositoryBoundsMessage() 
    {
        // File.CreateText replaces any existing file of the same name, which is the parent's name
        // plus _bounds.txt under BOUNDS_STORAGE_PATH.
        StreamWriter streamWrite = File.CreateText(GlobalDefineData.BOUNDS_STORAGE_PATH + transform.parent.name + "_bounds.txt");
        string allMessage = string.Empty;
        bool nowFlag = boundsFlag[0, 0, 0];
        int boundsCount = 0;
        for (int i = 0; i <= height / scale; i++)
        {
            for (int j = 0; j <= length / scale; j++)
            {
                for (int k = 0; k <= width / scale; k++)
                {
                    // The counter starts at 0 with nowFlag equal to the first cell, so the first
                    // cell increments it to 1 like any other cell of the run.
                    if (nowFlag == boundsFlag[i, j, k])
                    {
                        boundsCount++;
                    }
                    else
                    {
                        allMessage += boundsCount + GlobalDefineData.VERTICAL_SPERTATE_STR;
                        boundsCount = 1;
                        nowFlag = boundsFlag[i, j, k];
                    }
                }
            }
        }
        // Closes the last run, since the loop writes a count only when the value changes.
        allMessage += boundsCount;
        streamWrite.Write(allMessage);
        streamWrite.Close();
    }
    /// <summary>
    /// Writes center's position as Vector3 text, then height, length, width and scale, joined by
    /// the same separator used in the bounds file.
    /// </summary>
    public void reponsitoryConfigMessage() 
    {
        StreamWriter streamWrite = File.CreateText(GlobalDefineData.BOUNDS_STORAGE_PATH + transform.parent.name + "_config.txt");
        string allMessage = center.transform.position + GlobalDefineData.VERTICAL_SPERTATE_STR + height + GlobalDefineData.VERTICAL_SPERTATE_STR
        + length + GlobalDefineData.VERTICAL_SPERTATE_STR + width + GlobalDefineData.VERTICAL_SPERTATE_STR + scale;
        streamWrite.Write(allMessage);
        streamWrite.Close();
    }
    public void repositoryMapMessage() 
    {
        
    }
    /// <summary>
    /// In split mode each frame samples one column and then advances setBoundsCount. After
    /// (height/scale+1) * (length/scale+1) frames, for example 7 * 61 = 427 for spans of 60 by 600
    /// at scale 10, the flag is cleared and the grid is finished and saved.
    /// </summary>
    void Update()
    {
        if (isSperate) 
        {
            if (isSetBoundsStart)
            {
                setBounds();
                printSetBoundsProgress();
                setBoundsCount++;
                if (setBoundsCount >= (height / scale + 1) * (length / scale + 1))
                {
                    isSetBoundsStart = false;
                    // Must follow the last setBounds call, because setBounds rewrites every cell
                    // in its column and would undo the clearing of in-bound boxes.
                    setMiddleBounds();
                    fileRepository();
                }
            }
        }
        else 
        {
            if (isSetBoundsStart) 
            {
                setBounds();
                isSetBoundsStart = false;
                setMiddleBounds();
                fileRepository();
            }
        }
    }
}
