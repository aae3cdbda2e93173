/*
 * Builds one level's playfield at runtime and answers the plane's boundary queries against it.
 * init runs boundsInit, then stageInit, then combineScene. boundsInit loads the map prefab, water
 * and terrain materials, height data, level objects, flight path, start point and bounds grid from
 * Resources, all parented under mapParentGo. stageInit attaches Stage_AI to stage children.
 * combineScene static-batches everything named "combine" and keeps moving station objects out of
 * the batch. reset later rebuilds only levelGo and re-batches it into the drawCallGo that
 * combineScene created. Every frame, checkWarplaneOutOfBounds converts the plane's position into a
 * cell of a 3D grid, looks that cell up in a run-length bounds array, and clamps the move one axis
 * at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene builder component, reached through the static instance; several methods read the shared
/// GunshipGameData level and map numbers, so those must be set before init or reset.
/// </summary>
public class SO_Scene : MonoBehaviour {

    //存储怪物Ai供怪物的显示使用
    public List<Stage_AI> stageAIList = new List<Stage_AI>();

    //引用
    public SO_Controler contoler;
    //当前场景的父亲对象
    [UnityEngine.Serialization.FormerlySerializedAs("mapParent")]
    public GameObject mapParentGo;//战斗场景的子对象的根
    //合并后的对象
    [UnityEngine.Serialization.FormerlySerializedAs("drawCallObj")]
    public GameObject drawCallGo;//存储游戏的子场景
    //路径父对象
    [UnityEngine.Serialization.FormerlySerializedAs("path")]
    public GameObject pathGo;//场景路径的根节点，下面迭代了其他的路径
    //高度图节点
    [UnityEngine.Serialization.FormerlySerializedAs("heightObj")]
    public GameObject heightGo;//高度图的父节点
    /// <summary>
    /// Fed one child at a time by loadHeightMessage and finalised by toHeightArray after the last
    /// child.
    /// </summary>
    public SO_HeightManager heightManager = new SO_HeightManager();//高度图管理器
    //场景节点
    [UnityEngine.Serialization.FormerlySerializedAs("level")]
    public GameObject levelGo;//场景的跟节点，场景配置都在上面
    //场景的中心坐标
    [UnityEngine.Serialization.FormerlySerializedAs("center")]
    public GameObject centerGo;//边界结构的中心点，高度图结构直接使用这个点为起始中心点
    //飞机的起始位置定义
    [UnityEngine.Serialization.FormerlySerializedAs("start")]
    public GameObject startGo;//飞机起始位置
    //场景的高度
    private int height;//高度图的高度
    //场景的长度
    private int length;//高度图的长度
    //场景的宽度
    private int width;//高度图的宽度
    //场景的比例
    private int scale;//场景的高度图尺度
    //场景的抖动节点
    [UnityEngine.Serialization.FormerlySerializedAs("damageMoveObj")]
    public GameObject damageMoveGo;//受到攻击摄像机抖动的场景
    //场景的边界
    [UnityEngine.Serialization.FormerlySerializedAs("boundsObj")]
    public GameObject boundsGo;//飞机不能越过的边界
    //飞机不能越过的边界
    public Transform boundsObjChild;//边界左右闪烁的特效
    //边界标记数组
    private int[] boundSignArray;//记录飞机是否可以跨过边界
    //stage子场景的父对象
    private GameObject stageParent;

    //存储非静态性对象
    public List<GameObject> stageListNotStatic = new List<GameObject>();//和飞机交互的建筑对象


    //场景中特殊的三类对象
    public List<string> goldPrefabStr = new List<string>();//gold
    /// <summary>
    /// Names that getLevel places in the "ground" group; only checked when a name is not already in
    /// goldPrefabStr.
    /// </summary>
    public List<string> groundPrefabStr = new List<string>();//ground
    /// <summary>
    /// Names that getLevel places in the "stage" group; stageInit later gives each direct child of
    /// that group a Stage_AI.
    /// </summary>
    public List<string> stagePrefabStr = new List<string>();//stage
    /// <summary>
    /// Names that get a MeshCollider in getLevel, but only when the name is not in
    /// boxColliderPrefabStr, which is checked first.
    /// </summary>
    public List<string> meshColliderPrefabStr = new List<string>();

    /// <summary>
    /// Names that get a BoxCollider in getLevel; objects in the noUse group never get a collider
    /// from either list.
    /// </summary>
    public List<string> boxColliderPrefabStr = new List<string>();

    //创建边界显示
    public void occurBounds(Vector3 pos, int isX, int isZ) {
        // Shows the bounds effect, with all its children, at the position the plane tried to
        // reach.
        boundsGo.SetActiveRecursively(true);
        boundsGo.transform.position = pos;
        // v1 is the blocked direction on the horizontal plane (each of isX and isZ is -1, 0 or 1)
        // and v2 is the plane's horizontal speed. Vector2.Angle is unsigned (0 to 180), so the
        // effect turns by f - 90. Example: isX 1, isZ 0 with speed (0, 0, 5) gives 90 degrees and
        // a yaw of 0; speed (3, 0, 0) gives 0 degrees and a yaw of -90.
        Vector2 v1 = new Vector2(isX, isZ) ;
        Vector2 v2 = new Vector2(contoler.warplane.currentSpeed.x, contoler.warplane.currentSpeed.z);
        float f = Vector2.Angle(v1, v2);
        boundsObjChild.transform.localEulerAngles = new Vector3(0, f - 90, 0);

    }

    /// <summary>
    /// instance is assigned here so other scripts can reach the scene, and the prefab name lists
    /// are filled before any getLevel call classifies objects.
    /// </summary>
    private void Awake() {

        instance = this;

        //初始化
        prefabStrListInit();
    }

    //场景边界初始化
    public void boundsInit() {
        //全局地图，必须的存在
        int lineIndex = 0;
        //获取地图的比例
        if(checkIsBossLevel()) {
            // Boss levels share one of three table lines, one for each block of 8 levels.
            lineIndex = getBossLineIndex();
        } else {
            // A normal level n reads line n - 1 of the start and path tables.
            lineIndex = GunshipGameData.level - 1;
        }

        //获取自适应大地图
        if (checkIsBossLevel()) {
            // A boss level loads the map prefab numbered by getBossIndex instead of by the level
            // number.
            mapParentGo = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + getBossIndex()) as GameObject;
        } else {
            mapParentGo = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.level) as GameObject;
        }

        // On a failed load, logs both candidate resource names joined together, because either
        // branch could have run.
        if (mapParentGo == null) {
            Debug.Log("name="+ GlobalDefineData.MAP_LOAD_PATH + getBossIndex() + GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.level);
        }
        // Replaces the prefab reference with the live instance; everything created later is
        // parented under this instance.
        mapParentGo = Instantiate(mapParentGo) as GameObject;

        //处理地图中的水反射
        getWater();

        //加载高度图信息
        loadHeightMessage();

        //加载场景(名字统一，容易出错)
        int levelTemp = GunshipGameData.level;
        // The level object list is keyed the same way as the map: by level number, or by boss
        // index for boss levels.
        if (checkIsBossLevel()) {
            levelTemp = getBossIndex();
              
        }

        //加载整个场景
        levelGo = getLevel(levelTemp);
        // The "combine" suffix is what lets combineScene find this root by name and move it under
        // drawCallGo.
        levelGo.transform.parent = mapParentGo.transform;
        levelGo.name += "combine";

        //抖动节点处理
        for (int i = 0; i < levelGo.transform.childCount; ++i) {
            // Only the first direct child whose name contains "notstatic" (any case) is moved
            // under a new damageMoveObj. If there is none, damageMoveGo keeps whatever it held
            // before.
            if (levelGo.transform.GetChild(i).name.ToLower().Contains("notstatic")) {
                damageMoveGo = new GameObject("damageMoveObj");
                damageMoveGo.transform.parent = mapParentGo.transform;
                levelGo.transform.GetChild(i).transform.parent = damageMoveGo.transform;
                break;
            }
        }
        
        //加载飞机的移动路径
        setPath(lineIndex);
        
        //加载飞机的出生点
        startGo = new GameObject("start");
        // The table line holds comma-separated position x, y, z followed by the rotation
        // quaternion x, y, z, w, so it needs at least seven fields.
        string[] starts = All_Powerful_Func.getLineStr("Scene/start_adjust", lineIndex).Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
        startGo.transform.position = new Vector3(All_Powerful_Func.parseStrToFloat(starts[0]), All_Powerful_Func.parseStrToFloat(starts[1]), All_Powerful_Func.parseStrToFloat(starts[2]));
        startGo.transform.rotation = new Quaternion(All_Powerful_Func.parseStrToFloat(starts[3]),   All_Powerful_Func.parseStrToFloat(starts[4]), All_Powerful_Func.parseStrToFloat(starts[5]), All_Powerful_Func.parseStrToFloat(starts[6]));
        // Parented after the world position and rotation are set, so the values stay world values
        // only while mapParentGo has an identity transform.
        startGo.transform.parent = mapParentGo.transform;


        //边界设定        
        //加载边界字符串,高度图和前景背景无关
        TextAsset text_asset =  Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex + "_bounds") as TextAsset;
        // The bounds file is keyed by mapIndex, not by level. If it is missing, boundSignArray
        // stays null and every grid cell reads as unreachable.
        if (text_asset != null) {
            parseBoundsStr(text_asset.ToString());
        }
        // If the config file is missing, centerGo and the grid size fields keep their earlier
        // values.
        TextAsset textAssetConfig = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex + "_config") as TextAsset;
        if (textAssetConfig != null) {
            parseBoundsConfigStr(textAssetConfig.ToString());
        }

        //地形处理
        getTerrain();

    }

    //检测飞机是否处于Boss游戏状态下
    //判断范围是有区别的
    public bool checkIsBossLevel() {
        // Any level at or above BOSS_START_LEVEL counts as a boss level.
        if (GunshipGameData.level >= GlobalDefineData.BOSS_START_LEVEL) {
            return true;
        }
        return false;
    }

    //检测飞机是否处于标记块范围内
    public bool checkIsInBoundsSignArray(int index) {
        // boundSignArray is a run-length list: entries at even positions count unreachable cells
        // and entries at odd positions count reachable ones, in alternation. Example: [5, 3, 10]
        // marks cells 0 to 4 blocked, 5 to 7 open and 8 to 17 blocked. For index 6 the running
        // count first passes 6 at position 1 (count 8), which is odd, so the result is true.
        int count = 0;
        if (boundSignArray != null) {
            for (int i = 0; i < boundSignArray.Length; ++i) {
                count = count + boundSignArray[i];
                if (count > index) {
                    if ((i % 2) == 0) {
                        return false;
                    } else {
                        return true;
                    }
                }
            }
        }
        // A null array, or an index beyond the total of all runs, is treated as blocked.
        return false;
    }

    //检测飞机的坐标是否越界了，越过了垂直方向上的高度值
    public bool checkWarplaneOutOfBounds(Vector3 oldPosition) {
        // With isWantonlyMove set, no bounds check happens and the move is always accepted.
        if (!GunshipGameData.isWantonlyMove) {
            //当前的坐标点
            Vector3 currentPosition = contoler.so_plane.planeParent.transform.position;
            Vector3 resultPosition = oldPosition;
            // When the full move is blocked, each axis is tried alone with the other two kept at
            // their old values, and every axis that is reachable on its own is kept. x and z
            // record the sign of a blocked horizontal move; the vertical axis never raises the
            // bounds effect.
            if (!checkThisPositioinCanReach(currentPosition)) {
                // 0 means the move on this axis was allowed or was not tested.
                int z = 0;
                int x = 0;

            //水平方向不能落下去
            Vector3 tempX = new Vector3(currentPosition.x, oldPosition.y, oldPosition.z);
            // Tests only the sideways component of the move.
            if (checkThisPositioinCanReach(tempX)) {
                resultPosition = new Vector3(currentPosition.x, resultPosition.y, resultPosition.z);
            } else {
                // tempX.x equals currentPosition.x, so this sign is the direction the plane tried
                // to go.
                if (tempX.x > oldPosition.x) {
                    x = 1;
                } else {
                    x = -1;
                }
            }

            //垂直方向不能落下去
            Vector3 tempY = new Vector3(oldPosition.x, currentPosition.y, oldPosition.z);
            // The vertical part is accepted or dropped silently, with no effect shown.
            if (checkThisPositioinCanReach(tempY)) {
                resultPosition = new Vector3(resultPosition.x, currentPosition.y, resultPosition.z);
            }

            //往前面走，碰到了前面的边界
            Vector3 tempZ = new Vector3(oldPosition.x, oldPosition.y, currentPosition.z);
            // Tests only the forward component of the move.
            if (checkThisPositioinCanReach(tempZ)) {
                resultPosition = new Vector3(resultPosition.x, resultPosition.y, currentPosition.z);
            } else {

                // Sign of the blocked forward move, used to orient the bounds effect.
                if (tempZ.z > oldPosition.z) {
                    z = 1;
                } else {
                    z = -1;
                }
            }

            // Only a blocked vertical move, or none at all, hides the effect.
            if (x == 0 && z == 0) {
                disappearBounds();
            } else {
                // While heading down, down-left or down-right the effect stays hidden even when a
                // side is blocked.
                if (SO_Plane.instance.planeDirection == SO_Plane.DIRECTION.DOWN ||
                    SO_Plane.instance.planeDirection == SO_Plane.DIRECTION.DOWN_LEFT ||
                    SO_Plane.instance.planeDirection == SO_Plane.DIRECTION.DOWN_RIGHT) {

                    disappearBounds();

                } else {
                    
                    // The effect is placed at the rejected position, not at the clamped one.
                    occurBounds(currentPosition, x, z);
                }
            }
                //赋值最后的结果
            contoler.so_plane.planeParent.transform.position = resultPosition;
                //仅仅计算的是一个跳变的速度偏移量，没有基于方向计算
            contoler.warplane.currentSpeed = (resultPosition - oldPosition) / Time.deltaTime * 0.5f;
                
                // Before this return the plane is set to the clamped position, and its speed
                // becomes half the accepted displacement divided by the frame time. Example: an
                // accepted z step of 0.4 with deltaTime 0.02 gives a z speed of 10. false tells
                // the caller the move was changed.
                return false;
            } else {
                //可以到达，隐藏边界
                disappearBounds();
            }
        }
        // true means the position was not altered this frame.
        return true;
    }

    //检测飞机是否可以到达
    public bool checkThisPositioinCanReach(Vector3 position) {

        //游戏未开始，不进行地图边界的检测
        if (!GunshipGameData.isGameStart) {
            // Before the game starts every position counts as reachable, so nothing is clamped
            // while the plane is being placed.
            return true;
        }

        //坐标在数组中的位置
        int moveX = (int)(((position.y + height / 2 - centerGo.transform.position.y) / scale));
        int moveY = (int)(((position.x + length / 2 - centerGo.transform.position.x) / scale));
        int moveZ = (int)(((position.z + width / 2 - centerGo.transform.position.z) / scale));
        
        //视野边界之外
        if(moveZ <= 0 || moveX <= 0 || moveY <= 0) {
            // Cell 0 and anything below it are rejected; because of truncation, this also covers
            // positions less than one cell past the lower edge.
            return false;
        }

        //超出边界
        if(moveX > height/scale ||  moveY > length/scale || moveZ > width/scale) {
            // The upper limits are inclusive, so each axis has extent/scale + 1 cell positions,
            // matching the strides below.
            return false;
        }


        // Flattens the cell with z varying fastest, then the x-axis (length), then height. With
        // the example above, the strides are 41 and 41*21, so the index is 17 + 11*41 + 2*861 =
        // 2190.
        return checkIsInBoundsSignArray(moveZ + moveY * (width / scale + 1) + moveX * (width / scale + 1) * (length / scale + 1));
    }

    //场景的合并
    public void combineScene() {
       
        //获取地图下面的子元素
        List<GameObject> copyListCombine = new List<GameObject>();
        // Created fresh on each call; reset relies on the drawCallGo that exists from the last
        // call.
        drawCallGo = new GameObject("drawCall");
        drawCallGo.transform.parent = mapParentGo.transform;

        //处理场景树结构，分出combine
        Transform[] transformObjs = mapParentGo.GetComponentsInChildren<Transform>();
        // Collects every transform at any depth whose name contains "combine", including levelGo
        // because boundsInit renamed it.
        for (int i = 0; i < transformObjs.Length; ++i) {
            if (transformObjs[i].name.Contains("combine")) {
                copyListCombine.Add(transformObjs[i].gameObject);
            }
        }

        //帧合并，建筑、岩石和金色物品进行合并
        for (int i = 0; i < copyListCombine.Count; ++i) {
            // Moving them under drawCallGo puts them into the subtree that is batched below.
            copyListCombine[i].transform.parent = drawCallGo.transform;
        }

        //不帧合并，物品
        for (int i = 0; i < stageListNotStatic.Count; ++i) {
            // Moving station objects out first keeps them out of the static subtree, so they can
            // still move after batching.
            stageListNotStatic[i].transform.parent = mapParentGo.transform;
        }

        // Called with true on the whole drawCallGo subtree before the batch is built.
        All_Powerful_Func.setStaticState(drawCallGo, true);
        
        //静出批处理
        StaticBatchingUtility.Combine(drawCallGo);

        //进行复原，不在通过批处理中
        for (int i = 0; i < stageListNotStatic.Count; ++i) {
            // Puts the moving objects back under their stage group after batching. This needs
            // stageParent, which is set only by stageInit, so stageInit must run first.
            stageListNotStatic[i].transform.parent = stageParent.transform;
        }

    }

    //障碍物消失
    public void disappearBounds() {
        // Hides the effect and all its children.
        boundsGo.SetActiveRecursively(false);
    }

    //获取Boss的场景索引
    public int getBossIndex() {
        // Groups boss levels into blocks of 8 counted from BOSS_START_LEVEL: offsets 0 to 7 give
        // 101, 8 to 15 give 109, and anything higher gives 117. For example, an offset of 10 gives
        // 10 / 8 = 1, so 109.
        int tempLevel = GunshipGameData.level - GlobalDefineData.BOSS_START_LEVEL;
        if ((tempLevel / 8) == 0) {
            return 101;
        } else if ((tempLevel / 8) == 1) {
            return 109;
        } else {
            return 117;
        }
    }

    //获取Boss的场景索引的文件Index
    public int getBossLineIndex() {

        int tempLevel = GunshipGameData.level - GlobalDefineData.BOSS_START_LEVEL;
        if ((tempLevel / 8) == 0) {
            return 42;
        } else if ((tempLevel / 8) == 1) {
            return 43;
        } else {
            return 44;
        }
    }

    //加载场景的整体信息
    public GameObject getLevel(int levelIndex) {
        // Each line describes one object with 15 comma fields: prefab name, position xyz, rotation
        // quaternion xyzw, scale xyz, and lightmap tiling and offset as four values.
        string[] lineArray = All_Powerful_Func.getLineStr("Scene/" + levelIndex +  "_bake");

        // The root is named after the index and gets four group children; stageInit finds the
        // groups by name.
        GameObject levelObj = new GameObject(levelIndex + "");
        GameObject noUseObj = new GameObject("noUse");
        GameObject groundObj = new GameObject("ground");
        GameObject goldObj = new GameObject("gold");
        GameObject stageObj = new GameObject("stage");
        noUseObj.transform.parent = levelObj.transform;
        groundObj.transform.parent = levelObj.transform;
        goldObj.transform.parent = levelObj.transform;
        stageObj.transform.parent = levelObj.transform;

        //临时变量的初始化
        bool isStage = false;
        // Exactly one of the four flags is set for each line.
        bool isGold = false;
        bool isGround = false;
        bool isNoCombine = false;

        for (int i = 0; i < lineArray.Length; ++i) {

            // Reset on every line so no classification carries over from the previous object.
            isStage = isGold = isGround =isNoCombine = false;//

            string[] objMessage = lineArray[i].Split(GlobalDefineData.COMMA_SPERTATE_CHAR);

            //对当前对象的类型进行判断
            if(goldPrefabStr.Contains(objMessage[0])) {
                isGold = true;
            } else if(groundPrefabStr.Contains(objMessage[0])) {
                isGround = true;
            } else if(stagePrefabStr.Contains(objMessage[0])) {
                isStage = true;
            } else {
                isNoCombine = true;
            }

            // When the stage-delete setting is on, only gold objects are loaded.
            if (SO_MobileLayer.checkStageDeleteAll()) {
                if(isGround == true || isNoCombine == true || isStage == true) {
                    continue;
                }
            }

            // When the tree-delete setting is on, objects that are in none of the lists are
            // skipped.
            if(SO_MobileLayer.checkStageTreeDeleteAll() == true && isNoCombine == true) {
                continue;
            }

            // Prefabs are looked up under "Prefab/" by the bare name from the first field.
            GameObject temp = Resources.Load("Prefab/" + objMessage[0]) as GameObject;
            
            // Logs the missing prefab name.
            if(temp == null) {
                Debug.LogError("Name=" + objMessage[0]);
            }

            temp = Instantiate(temp) as GameObject;
            // Instantiate adds "(Clone)" to the name, so it is set back to the bare name, which
            // later name checks depend on.
            temp.name = objMessage[0];
            temp.transform.position = new Vector3(All_Powerful_Func.parseStrToFloat(objMessage[1]), All_Powerful_Func.parseStrToFloat(objMessage[2]), All_Powerful_Func.parseStrToFloat(objMessage[3]));
            // The four fields are used directly as raw quaternion components.
            temp.transform.rotation = new Quaternion(
                                                      All_Powerful_Func.parseStrToFloat(objMessage[4]),
                                                      All_Powerful_Func.parseStrToFloat(objMessage[5]),
                                                      All_Powerful_Func.parseStrToFloat(objMessage[6]),
                                                      All_Powerful_Func.parseStrToFloat(objMessage[7])
                                                    );

            temp.transform.localScale = new Vector3(
                                                      All_Powerful_Func.parseStrToFloat(objMessage[8]),
                                                      All_Powerful_Func.parseStrToFloat(objMessage[9]),
                                                      All_Powerful_Func.parseStrToFloat(objMessage[10])
                                                    );

            //光照贴图信息
            temp.renderer.lightmapTilingOffset = new Vector4(
                                                              All_Powerful_Func.parseStrToFloat(objMessage[11]), 
                                                              All_Powerful_Func.parseStrToFloat(objMessage[12]), 
                                                              All_Powerful_Func.parseStrToFloat(objMessage[13]),
                                                              All_Powerful_Func.parseStrToFloat(objMessage[14])
                                                            );
            // Every object is assigned lightmap slot 0, with its own tiling and offset from the
            // file.
            temp.renderer.lightmapIndex = 0;
          
            //处理坐标、选择放置的父对象
            if (isGold) {
                temp.transform.parent = goldObj.transform;
                // The box list is checked before the mesh list, so at most one collider is added.
                if (boxColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<BoxCollider>();
                } else if (meshColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<MeshCollider>();
                }
            } else if (isGround) {
                temp.transform.parent = groundObj.transform;
                if (boxColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<BoxCollider>();
                } else if (meshColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<MeshCollider>();
                }
            } else if (isStage) {
                temp.transform.parent = stageObj.transform;
                if (boxColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<BoxCollider>();
                } else if (meshColliderPrefabStr.Contains(objMessage[0])) {
                    temp.gameObject.AddComponent<MeshCollider>();
                }
            } else {
                // noUse objects get no collider and no special handling here.
                temp.transform.parent = noUseObj.transform;
            } 
        }

        //拿到levelIndex的对象
        //检查StageSpecial的对象
        if (!SO_MobileLayer.checkStageDeleteAll()) {
            // Unless the stage-delete setting is on, the hand-built prefab "Scene/{levelIndex}" is
            // merged in, and its children are split by name.
            GameObject levelGoTemp = Resources.Load("Scene/" + levelIndex) as GameObject;
            levelGoTemp = Instantiate(levelGoTemp) as GameObject;

            //可以进行批处理法的几个
            List<GameObject> combineCopyList = new List<GameObject>();
            List<GameObject> CombineList = new List<GameObject>();

            //区分出可以用于合并的，以及不可用于合并的对象
            for (int j = 0; j < levelGoTemp.transform.childCount; ++j) {
                // This test is case-sensitive, while the damageMoveObj search in boundsInit and
                // reset lowercases the name first.
                if (levelGoTemp.transform.GetChild(j).name.Contains("notStatic")) {
                    combineCopyList.Add(levelGoTemp.transform.GetChild(j).gameObject);
                } else {
                    CombineList.Add(levelGoTemp.transform.GetChild(j).gameObject);
                }
            }

            //处理的对象有两类，可以合并，不可以合并
            for (int j = 0; j < combineCopyList.Count; ++j) {
                //不可以合并
                combineCopyList[j].transform.parent = levelObj.transform;
            }

            //可以合并
            for (int j = 0; j < CombineList.Count; ++j) {
                // Every other child joins the stage group, so stageInit later treats it as an AI
                // stage object.
                CombineList[j].transform.parent = stageObj.transform;
            }

            //清理临时对象
            DestroyImmediate(levelGoTemp);
        }

        // The caller must parent and rename the returned root.
        return levelObj;

    }

    //获取场景中的地形
    public void getTerrain() {
        //找到地图对象的树
        Transform[] transsforms = mapParentGo.GetComponentsInChildren<Transform>();

        //储存与飞机交互而隐藏的地形
        GameObject reduceTreeChild = null;
        // Rocks are collected here and destroyed only after the scan ends.
        List<GameObject> reduceObj = new List<GameObject>();

        for (int i = 0; i < transsforms.Length; ++i) {
            // Any terrain match takes the big material unless the small-terrain setting is on;
            // reduceTreeChild is overwritten at each match.
            if (transsforms[i].name.Contains("dixing") || transsforms[i].name.Contains("xiaoshan") || transsforms[i].name.Contains("xiagu")) {

                reduceTreeChild = transsforms[i].gameObject;

                // The big material is loaded from "Scene/{mapIndex}big".
                if (!SO_MobileLayer.checkUseSamllTerrain()) {
                    int index = GunshipGameData.mapIndex;
                    string path = "Scene/" + index + "big";
                    reduceTreeChild.renderer.sharedMaterial = Resources.Load(path) as Material;
                }


            } else if (GunshipGameData.mapIndex != 1 && GunshipGameData.mapIndex != 5 && transsforms[i].name.Contains("shitou") && SO_MobileLayer.checkUseSamllTerrain()) {
                // Under the small-terrain setting, rock objects are removed on every map except 1
                // and 5.
                reduceObj.Add(transsforms[i].gameObject);
            }

            // Wave objects are handled only on maps 2, 5 and 6.
            if (GunshipGameData.mapIndex == 5 || GunshipGameData.mapIndex == 2 || GunshipGameData.mapIndex == 6) {
                if (transsforms[i].name.ToLower().Contains("langhua")) {
                    // The object-delete setting removes every wave object.
                    if (SO_MobileLayer.checkObjDelete()) {
                        DestroyImmediate(transsforms[i].gameObject);
                    } else {
                        // Duplicated wave objects are kept only at the best wave setting.
                        if (transsforms[i].name.ToLower().Contains("copy")) {
                            if (!SO_MobileLayer.checkLanghuaHaveBest()) {
                                DestroyImmediate(transsforms[i].gameObject);
                            }
                        }
                        // Reloads a material with the same name from the Resources root. Copies
                        // destroyed just above never reach this, because the same setting check
                        // failed for them.
                        if (SO_MobileLayer.checkLanghuaHaveBest()) {
                            string str = transsforms[i].renderer.sharedMaterial.name;
                            transsforms[i].renderer.sharedMaterial = Resources.Load(str) as Material;
                        }
                    }
                }
            }
        }

        //销毁和飞机交互的地形
        for (int i = 0; i < reduceObj.Count; ++i) {
            // Destroys the rocks gathered during the scan.
            DestroyImmediate(reduceObj[i]);
        }
    }

    //获取湖面的反射材质
    public void getWater() {

        // Only the first transform whose name contains "river" (any case) is used.
        Transform[] transsforms = mapParentGo.GetComponentsInChildren<Transform>();
        GameObject waterObj = null;
        for (int i = 0; i < transsforms.Length; ++i) {
            if (transsforms[i].name.ToLower().Contains("river")) {
                waterObj = transsforms[i].gameObject;
                break;
            }
        }

        // Unless the easy-water setting is on, the water takes the "Scene/scene{mapIndex}_big"
        // material.
        if(waterObj != null && !SO_MobileLayer.checkUseEasyWaterShade()) {
            waterObj.renderer.sharedMaterial = Resources.Load("Scene/scene" + GunshipGameData.mapIndex + "_big") as Material;
        }
    }

    //场景初始化
    public void init() {
        //加载场景和子场景
        boundsInit();

        //进行子场景的初始化
        stageInit();

        //合并数组
        combineScene();
    }

    //加载高度图列表
    public void loadHeightMessage() {

        // The height prefab is keyed by mapIndex. Without it, no height data is loaded and
        // heightManager is never initialised.
        heightGo = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex + "_height") as GameObject;
        if (heightGo != null) {
            heightGo = Instantiate(heightGo) as GameObject;
            heightGo.transform.parent = mapParentGo.transform;
            //遍历子对象
            for (int i = 0; i < heightGo.transform.childCount; ++i) {
                // Each child's name must be a number; it picks the text asset
                // "{mapIndex}_{number}_height".
                int childIndex = All_Powerful_Func.parseStrToInt(heightGo.transform.GetChild(i).name);
                TextAsset text_asset = Resources.Load(GlobalDefineData.MAP_LOAD_PATH + GunshipGameData.mapIndex+ "_" +childIndex+"_height") as TextAsset;
                char[] chars = new char[1];
                chars[0] = '|';
                // The height text is split on '|' into one string per entry and passed with the
                // child object.
                string[] heights = text_asset.text.Split(chars);
                //需要高度图更改材质而不是替换，否者会有谈幕
                heightManager.init(contoler, heightGo.transform.GetChild(i).gameObject, heights);
            }
            // Runs once, after every child has been passed to heightManager.
            heightManager.toHeightArray();
        }

    }

    //处理场景的Config（中心、高度、长度、宽度、比例）
    public void parseBoundsConfigStr(string str) {

        // Fields are center vector, height, length, width and scale, in that order;
        // checkThisPositioinCanReach divides by scale.
        string[] strConfigs =  str.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);

        // Center of the bounds grid; the grid's lower corner is center minus half of each extent.
        centerGo = new GameObject("center");
        centerGo.transform.position = All_Powerful_Func.parseStrToVector3(strConfigs[0]);
        centerGo.transform.parent = mapParentGo.transform;
      
        // Whole numbers in world units; integer division by scale later sets the number of cells
        // on each axis.
        height = All_Powerful_Func.parseStrToInt(strConfigs[1]);
        length = All_Powerful_Func.parseStrToInt(strConfigs[2]);
        width = All_Powerful_Func.parseStrToInt(strConfigs[3]);
        scale = All_Powerful_Func.parseStrToInt(strConfigs[4]);
    }

    //解析场景边界字符串
    public void parseBoundsStr(string str) {
        //以竖线为分隔符
        string[] strs = str.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
        // One run length per field, in the alternating blocked/open order read by
        // checkIsInBoundsSignArray.
        boundSignArray = new int[strs.Length];
        for(int i=0;i<boundSignArray.Length;++i) {
            boundSignArray[i] = All_Powerful_Func.parseStrToInt(strs[i]);
        }

    }

    //场景的预制对象列表的初始化
    public void prefabStrListInit() {

        //金块对象，一定是不包括高度地图的，可以之间进行合并
        goldPrefabStr.Clear();
        // Every gold name except dayancong, matou and paota is also in the box list; those three
        // get mesh colliders.
        goldPrefabStr.Add("dayancong");
        goldPrefabStr.Add("g_house_0");
        goldPrefabStr.Add("house_2");
        goldPrefabStr.Add("house_3");
        goldPrefabStr.Add("house_7");
        goldPrefabStr.Add("house_8");
        goldPrefabStr.Add("house_9");
        goldPrefabStr.Add("island_6");
        goldPrefabStr.Add("island_7_other");
        goldPrefabStr.Add("island_7");
        goldPrefabStr.Add("jizhuangxiang_a");
        goldPrefabStr.Add("jizhuangxiang_b");
        goldPrefabStr.Add("jizhuangxiang_c");
        goldPrefabStr.Add("matou");
        goldPrefabStr.Add("paota");
        goldPrefabStr.Add("Object3");
        goldPrefabStr.Add("ground1");
        goldPrefabStr.Add("xinhaojieshouqi");
        goldPrefabStr.Add("g_wall_0");
        goldPrefabStr.Add("g_wall_1");
        


        //地表对象，一定是不包括高度地图的，可以之间进行合并
        groundPrefabStr.Clear();
        // shitou_1, shitou_2 and the haimainshitou names also get mesh colliders; the shadai and
        // g_wall names get none.
        groundPrefabStr.Add("shitou_1");
        groundPrefabStr.Add("shitou_2");
        groundPrefabStr.Add("haimainshitou_02");
        groundPrefabStr.Add("haimainshitou_03");
        groundPrefabStr.Add("haimainshitou_04");
        groundPrefabStr.Add("wujian_shadaidui_01");
        groundPrefabStr.Add("wujian_shadaidui_02");
        groundPrefabStr.Add("wujian_shadai_01");
        groundPrefabStr.Add("wujian_shadai_02");
        groundPrefabStr.Add("g_wall_5");
        groundPrefabStr.Add("g_wall_5_other");
        groundPrefabStr.Add("g_wall_6");
        groundPrefabStr.Add("g_wall_7");


        //地图上的其他物体

        //包含上面的对象
        stagePrefabStr.Clear();
        // Every stage name also appears in the box list, so each stage object gets a BoxCollider.
        stagePrefabStr.Add("changyouguang1_other");
        stagePrefabStr.Add("changyouguang2_other");
        stagePrefabStr.Add("changyouguang3_other");
        stagePrefabStr.Add("changyouguang1");
        stagePrefabStr.Add("changyouguang2");
        stagePrefabStr.Add("changyouguang3");
        stagePrefabStr.Add("g_house_1");
        stagePrefabStr.Add("g_house_2");
        stagePrefabStr.Add("gaoyouxiang");
        stagePrefabStr.Add("wujian_junzhangpeng");
        stagePrefabStr.Add("wujian_tiekantai");
        stagePrefabStr.Add("wujian_tiepengzi");
        stagePrefabStr.Add("wujian_tiepifang");
        stagePrefabStr.Add("youtian_007");
        stagePrefabStr.Add("youtian_008");
        stagePrefabStr.Add("yuanyouguang1_other");
        stagePrefabStr.Add("yuanyouguang1");


        
        //使用mesh碰撞的物体名称
        meshColliderPrefabStr.Clear();
        // The first three names belong to the gold group and the rest to the ground group.
        meshColliderPrefabStr.Add("dayancong");
        meshColliderPrefabStr.Add("matou");
        meshColliderPrefabStr.Add("paota");
        meshColliderPrefabStr.Add("shitou_1");
        meshColliderPrefabStr.Add("shitou_2");
        meshColliderPrefabStr.Add("haimainshitou_02");
        meshColliderPrefabStr.Add("haimainshitou_03");
        meshColliderPrefabStr.Add("haimainshitou_04");

        //使用box碰撞的物体名称
        boxColliderPrefabStr.Clear();
        // Kept in step with the gold and stage lists above; a name missing here and from the mesh
        // list gets no collider.
        boxColliderPrefabStr.Add("Object3");
        boxColliderPrefabStr.Add("g_house_0");
        boxColliderPrefabStr.Add("house_2");
        boxColliderPrefabStr.Add("house_3");
        boxColliderPrefabStr.Add("house_7");
        boxColliderPrefabStr.Add("house_8");
        boxColliderPrefabStr.Add("ground1");
        boxColliderPrefabStr.Add("house_9");
        boxColliderPrefabStr.Add("island_6");
        boxColliderPrefabStr.Add("island_7_other");
        boxColliderPrefabStr.Add("island_7");
        boxColliderPrefabStr.Add("jizhuangxiang_a");
        boxColliderPrefabStr.Add("jizhuangxiang_b");
        boxColliderPrefabStr.Add("jizhuangxiang_c");
        boxColliderPrefabStr.Add("xinhaojieshouqi");
        boxColliderPrefabStr.Add("changyouguang1_other");
        boxColliderPrefabStr.Add("changyouguang2_other");
        boxColliderPrefabStr.Add("changyouguang3_other");
        boxColliderPrefabStr.Add("changyouguang1");
        boxColliderPrefabStr.Add("changyouguang2");
        boxColliderPrefabStr.Add("changyouguang3");
        boxColliderPrefabStr.Add("g_house_1");
        boxColliderPrefabStr.Add("g_house_2");
        boxColliderPrefabStr.Add("gaoyouxiang");
        boxColliderPrefabStr.Add("wujian_junzhangpeng");
        boxColliderPrefabStr.Add("wujian_tiekantai");
        boxColliderPrefabStr.Add("wujian_tiepengzi");
        boxColliderPrefabStr.Add("wujian_tiepifang");
        boxColliderPrefabStr.Add("youtian_007");
        boxColliderPrefabStr.Add("youtian_008");
        boxColliderPrefabStr.Add("yuanyouguang1_other");
        boxColliderPrefabStr.Add("yuanyouguang1");

    }

    //场景重置
    public void reset() {
       
       //销毁场景
       DestroyImmediate(levelGo);

       //销毁震动的子场景
       DestroyImmediate(damageMoveGo);

       //重新获取levelGo的场景
       int levelIndex = GunshipGameData.level;
        // The old level root and shake node are destroyed first; the rebuild then uses the same
        // boss mapping as boundsInit.
        if(checkIsBossLevel()) {
            levelIndex = getBossIndex();
        }

        //加载整个场景
        levelGo = getLevel(levelIndex);
        // Rebuilt the same way as in boundsInit so that stageInit finds the same group names.
        levelGo.transform.parent = mapParentGo.transform;
        levelGo.name += "combine";

        //抖动节点处理
        for (int i = 0; i < levelGo.transform.childCount; ++i) {
            // Same first-match "notstatic" search as in boundsInit, creating a new shake node.
            if (levelGo.transform.GetChild(i).name.ToLower().Contains("notstatic")) {
                damageMoveGo = new GameObject("damageMoveObj");
                damageMoveGo.transform.parent = mapParentGo.transform;
                levelGo.transform.GetChild(i).transform.parent = damageMoveGo.transform;
                break;
            }
        }

        //子场景损坏处理
        stageInit();

        //将进行改变后的对象添加到地图节点上
        if (levelGo != null) {
            // Moved straight under the existing drawCallGo instead of being found by name; this
            // needs combineScene to have run at least once.
            levelGo.transform.parent = drawCallGo.transform;
        } 
        
        //不帧合并，物品
        for (int i = 0; i < stageListNotStatic.Count; ++i) {
            // The same out-and-back move as in combineScene, so the moving station objects stay
            // unbatched.
            stageListNotStatic[i].transform.parent = mapParentGo.transform;
        }

        // The whole drawCallGo subtree is passed again, including objects batched in the earlier
        // pass.
        All_Powerful_Func.setStaticState(drawCallGo, true);

        //静出批处理
        StaticBatchingUtility.Combine(drawCallGo);

        //进行复原，不在通过批处理中
        for (int i = 0; i < stageListNotStatic.Count; ++i) {
            // Returned to the new stage group found by this reset's stageInit.
            stageListNotStatic[i].transform.parent = stageParent.transform;
        }

    }

    //获取路径
    public void setPath(int startIndex) {

        //加载所有的飞机运动信息
        pathGo = new GameObject(GunshipGameData.level + "");
        // Path nodes are parented straight under the live map instance.
        pathGo.transform.parent = mapParentGo.transform;

        //获取路径文件的对应行数据
        string line =  All_Powerful_Func.getLineStr("Scene/path_adjust",startIndex);

        //加载路径，根据路径文件
        string[] lines = line.Split(GlobalDefineData.VERTICAL_SPERTATE_CHAR);
        // Each '|' segment becomes a node named "index" plus its 1-based position; empty segments
        // are skipped but still count, so the numbering can have gaps.
        for (int i = 0; i < lines.Length; ++i) {
            if (!lines[i].Equals(string.Empty)) {
                // The first horizontal-split part of a segment holds the node's own position and
                // quaternion.
                GameObject path = new GameObject("index" + (i+1));
                // Parts after the first are a type flag followed by child points.
                string[] lines2 = lines[i].Split(GlobalDefineData.HORIZONTAL_SPERTATE_CHAR);
                //access 和 path
                if (lines2.Length <= 2) {
                    
                    // With two parts or fewer, only the node's own transform is read, even if a
                    // second part exists.
                    string[] pathModel = lines2[0].Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
                    path.transform.position = new Vector3(All_Powerful_Func.parseStrToFloat(pathModel[0]), All_Powerful_Func.parseStrToFloat(pathModel[1]), All_Powerful_Func.parseStrToFloat(pathModel[2]));
                    path.transform.rotation = new Quaternion(All_Powerful_Func.parseStrToFloat(pathModel[3]), All_Powerful_Func.parseStrToFloat(pathModel[4]), All_Powerful_Func.parseStrToFloat(pathModel[5]), All_Powerful_Func.parseStrToFloat(pathModel[6]));
                    path.transform.parent = pathGo.transform;

                } else {
                    //defence or path
                    string[] pathModel = lines2[0].Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
                    // Same 7-field position and quaternion layout as the start point.
                    path.transform.position = new Vector3(All_Powerful_Func.parseStrToFloat(pathModel[0]), All_Powerful_Func.parseStrToFloat(pathModel[1]), All_Powerful_Func.parseStrToFloat(pathModel[2]));
                    path.transform.rotation = new Quaternion(All_Powerful_Func.parseStrToFloat(pathModel[3]), All_Powerful_Func.parseStrToFloat(pathModel[4]), All_Powerful_Func.parseStrToFloat(pathModel[5]), All_Powerful_Func.parseStrToFloat(pathModel[6]));
                    path.transform.parent = pathGo.transform;

                    string str = string.Empty;

                    // A flag of 0 names the children "defence" and any other value names them
                    // "path".
                    if(All_Powerful_Func.parseStrToInt(lines2[1]) == 0) {
                        str = "defence";
                    } else {
                        str = "path";
                    }
                    // Child points start at the third part and are numbered from 1; empty parts
                    // are skipped but still advance the number.
                    for (int j = 2; j < lines2.Length; ++j) {
                        if (!lines2[j].Equals(string.Empty)) {//不为空才赋值
                            GameObject path2 = new GameObject(str + (j - 1));
                            string[] pathModel2 = lines2[j].Split(GlobalDefineData.COMMA_SPERTATE_CHAR);
                            path2.transform.position = new Vector3(All_Powerful_Func.parseStrToFloat(pathModel2[0]), All_Powerful_Func.parseStrToFloat(pathModel2[1]), All_Powerful_Func.parseStrToFloat(pathModel2[2]));
                            path2.transform.rotation = new Quaternion(All_Powerful_Func.parseStrToFloat(pathModel2[3]), All_Powerful_Func.parseStrToFloat(pathModel2[4]), All_Powerful_Func.parseStrToFloat(pathModel2[5]), All_Powerful_Func.parseStrToFloat(pathModel2[6]));
                            path2.transform.parent = path.transform;
                        }
                    }
                }
            }
        }

    }

    //处理stage子场景中的信息
    public void stageInit() {

        // Cleared first so that a call from reset does not pile up entries from the old level.
        stageListNotStatic.Clear();
        stageAIList.Clear();

        //进行场景对象的解析
        GameObject levelObj = levelGo;

        // Stays null if levelGo has no group whose name contains "nouse".
        GameObject noUsObj = null;

        //场子场景
        for (int i = 0; i < levelObj.transform.childCount; ++i) {
            //stage和内容只有一个
            if (levelObj.transform.GetChild(i).name.Contains("stage")) {
                

                //获取stage的对象
                stageParent = levelObj.transform.GetChild(i).gameObject;
                //第一级 stage一级子对象
            }
            // Matches the "noUse" group case-insensitively.
            if(levelObj.transform.GetChild(i).name.ToLower().Contains("nouse")) {
                noUsObj = levelObj.transform.GetChild(i).gameObject;
            }
        }

        // The tree-delete setting also removes the whole noUse group.
        if (SO_MobileLayer.checkStageTreeDeleteAll()) {
            DestroyImmediate(noUsObj);
        } 

        // After this, Unity's overloaded null check treats stageParent as null, so the loop below
        // is skipped.
        if (SO_MobileLayer.checkStageDeleteAll()) {
            DestroyImmediate(stageParent);
        }
        
        // When no child contains "stage", stageParent keeps the value it had from an earlier call.
        if (stageParent != null) {
            for (int i = 0; i < stageParent.transform.childCount; ++i) {
                //添加怪物运行的脚本
               //一个stage父对象对应一个AI脚本，进行相关属性父子对象的赋值
                Stage_AI stage = stageParent.transform.GetChild(i).gameObject.AddComponent<Stage_AI>();
                // Each direct child of the stage group gets its own Stage_AI, initialised with the
                // controller before its type is read.
                stage.init(contoler);
                stageAIList.Add(stage);
                // Parent station objects are kept out of batching unless the no-animation setting
                // is on.
                if (!SO_MobileLayer.checkStageNotHaveAni() && stage.myType == Base_AI.SHOW_TYPE.station && stage.isParent) {
                    stageListNotStatic.Add(stage.gameObject);
                }
            }
            // Called with false on the shake node, the opposite of the true that batching passes
            // for drawCallGo.
            if (damageMoveGo != null) {
                //damageMoveObj的子级不合并
                All_Powerful_Func.setStaticState(damageMoveGo, false);
            }
        }

    }
    /// <summary>
    /// Assigned in Awake; if several components of this type exist, the last one to wake is kept.
    /// </summary>
    public static SO_Scene instance;//单例
}
