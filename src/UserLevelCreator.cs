/*
 * Builds a user-made level design step by step and registers it with the level assistant.
 * CreateALevelDesign must run first. It appends a fresh LevelDesign to lAssist.UserDesigns and
 * keeps it in userLvlDesign, which every Add method then writes into, so calling any of them
 * earlier throws a NullReferenceException. Each goal method takes a goal prefab from a fixed
 * position in Content's ILevelGoal prefab list and appends it with its parameters. The two slot
 * methods replace the whole slot list, either with a plain filled grid or with one read from the
 * editor's tile panel.
 */
using System.Collections.Generic;
using UnityEngine;
using Yurowm.GameCore;

public class UserLevelCreator : MonoBehaviour {
    [SerializeField] LevelAssistant lAssist;
    [SerializeField] SessionAssistant SAssist;

    /// <summary>
    /// Set in Awake; with more than one instance, the one whose Awake ran last is kept.
    /// </summary>
    public static UserLevelCreator Instance;
    /// <summary>
    /// Written to by every Add method and assigned only by CreateALevelDesign.
    /// </summary>
    LevelDesign userLvlDesign;

    /// <summary>
    /// Running 1-based tile count inside AddFromUserLevelGrid, reset at its start so it lines up
    /// with the panel's children.
    /// </summary>
    int childIndex;
    /// <summary>
    /// Indexed by a grid tile's mySkin value from 0 to 5; positions 3 and 4 both map to SimpleChip.
    /// </summary>
    string[] panelNames = { "Glass", "Sandwich", "Stone", "SimpleChip", "SimpleChip", "IngredientHolder" };

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Copies bonus and path from the first built-in design, so lAssist.designs must not be empty,
    /// and takes the game type from the third entry of SAssist.rules.
    /// </summary>
    public void CreateALevelDesign() {
        userLvlDesign = new LevelDesign();
        lAssist.UserDesigns.Add(userLvlDesign);
        userLvlDesign.type = SAssist.rules[2];
        userLvlDesign.bonus = lAssist.designs[0].bonus;
        userLvlDesign.path = lAssist.designs[0].path;

        lAssist.UpdateNumbers();
    }

    public void RemoveUserLeveDesign() {
        // Drops the last user design, which is the one CreateALevelDesign appended if nothing was
        // added since; on an empty list RemoveAt(-1) throws ArgumentOutOfRangeException.
        lAssist.UserDesigns.RemoveAt(lAssist.UserDesigns.Count - 1);

        lAssist.UpdateNumbers();
    }
    /// <summary>
    /// Appends the goal at prefab position 0 with a total count plus one count_i entry per target.
    /// targetCounts needs at least totalTargets items, and entries of zero or less leave that
    /// count_i at its default. Example: totalTargets 2 and targetCounts [5, 0] give count = 2,
    /// count_0 = 5 and count_1 unset.
    /// </summary>
    public void AddColorTargetsData(int totalTargets, List<int> targetCounts)
    {
        // color Targets
        List<ILevelGoal> goalsList = Content.GetPrefabList<ILevelGoal>();
        ILevelGoal goalPrefab = goalsList[0];
        if(goalPrefab != null)
        {
            LevelGoalInfo info = new LevelGoalInfo(goalPrefab);

            List<LevelParameter> parameters = new List<LevelParameter>();
            LevelParameter countparameter = new LevelParameter("count");
            countparameter.Float = totalTargets;
            parameters.Add(countparameter);
            for (int i = 0; i < totalTargets; i++)
            {
                LevelParameter count = new LevelParameter("count_" + i + "");
                parameters.Add(count);

                if (targetCounts[i] > 0)
                {
                    count.Float = targetCounts[i];
                }
            }
            info.parameters = parameters;
            userLvlDesign.goals.Add(info);
        }
    }
    /// <summary>
    /// Appends the goal prefab at prefabIndex. Only position 5 gets a count parameter, read from
    /// UserLevelEditor.blockersUsed at blockerIndex (2 by default); other positions are appended
    /// with no parameters set here.
    /// </summary>
    public void AddBlockerTargetsData(int prefabIndex, int blockerIndex = 2)
    {
        List<ILevelGoal> goalsList = Content.GetPrefabList<ILevelGoal>();
        ILevelGoal goalPrefab = goalsList[prefabIndex];
        if (goalPrefab != null)
        {
            LevelGoalInfo info = new LevelGoalInfo(goalPrefab);

            if (prefabIndex == 5)
            {
                LevelParameter countparameter = new LevelParameter("count");
                List<LevelParameter> parameters = new List<LevelParameter>();
                parameters.Add(countparameter);
                countparameter.Float = UserLevelEditor.blockersUsed[blockerIndex];
                info.parameters = parameters;
            }

            userLvlDesign.goals.Add(info);
        }
    }
    /// <summary>
    /// Appends the goal at prefab position 4 without parameters; the star thresholds below are
    /// written even when that prefab is null.
    /// </summary>
    public void AddScoreGoalData(int targetScore = 100)
    {
        List<ILevelGoal> goalsList = Content.GetPrefabList<ILevelGoal>();
        ILevelGoal goalPrefab = goalsList[4];
        if (goalPrefab != null)
        {
            LevelGoalInfo info = new LevelGoalInfo(goalPrefab);

            userLvlDesign.goals.Add(info);
        }
        // Integer division: a target of 100 gives thresholds 33, 50 and 100, and any target below
        // 3 makes the first threshold 0.
        userLvlDesign.firstStarScore = targetScore /  3;
        userLvlDesign.secondStarScore = targetScore / 2;
        userLvlDesign.thirdStarScore = targetScore;   
    }

    /// <summary>
    /// Appends the goal at prefab position 3, carrying the treasure total as target and activeCount
    /// as active.
    /// </summary>
    public void AddTreasureData(int treasures, int activeCount)
    {
        List<ILevelGoal> goalsList = Content.GetPrefabList<ILevelGoal>();
        ILevelGoal goalPrefab = goalsList[3];
        if (goalPrefab != null)
        {
            LevelGoalInfo info = new LevelGoalInfo(goalPrefab);

            LevelParameter treasParameter = new LevelParameter("target");
            treasParameter.Float = treasures;

            LevelParameter activeTreasParameter = new LevelParameter("active");
            activeTreasParameter.Float = activeCount;

            List<LevelParameter> parameters = new List<LevelParameter>();
            parameters.Add(treasParameter);
            parameters.Add(activeTreasParameter);

            info.parameters = parameters;

            userLvlDesign.goals.Add(info);
        }
    }

    public void AddLevelMoves(int val) {
        userLvlDesign.movesCount = val;
    }
    
    public void AddColorCount( int val) {
        userLvlDesign.colorCount = val;
    }

    /// <summary>
    /// Replaces the slot list with a full rows-by-columns grid of SimpleChip slots with no holes.
    /// Slots in the last column also hold a Generator whose condition_Ingredient parameter has
    /// coordinate (0, -1). With the 5 by 5 default this gives 25 slots and 5 generators.
    /// </summary>
    public void AddSlots(int rows = 5, int columns = 5)
    {
        List<SlotSettings> slots = new List<SlotSettings>();
        List<LevelParameter> parameters;
        LevelParameter inputParameterData;

        List<SlotContent> content = new List<SlotContent>();

        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {

                SlotSettings childSetting = new SlotSettings(i, j);

                // A new list per slot, so no two slots share content.
                content = new List<SlotContent>();

                SlotContent chipContent = new SlotContent("SimpleChip", SlotContent.Type.Chip);
                content.Add(chipContent);

                if (j == columns - 1)
                {
                    SlotContent refiller = new SlotContent("Generator", SlotContent.Type.Modifier);
                    content.Add(refiller);

                    parameters = new List<LevelParameter>();
                    inputParameterData = new LevelParameter("condition_Ingredient");
                    inputParameterData.Coordinate = new int2(0, -1);

                    parameters.Add(inputParameterData);
                    refiller.parameters = parameters;
                }

                childSetting.content = content;
                slots.Add(childSetting);
            }
        }
        // The row count is the first component, matching SlotSettings(i, j) where i runs over
        // rows.
        userLvlDesign.fieldSize = new int2(rows, columns);
        userLvlDesign.slots = slots;
    }

    /// <summary>
    /// Rebuilds the slot list from the editor's tile panel, whose children are read in row-major
    /// order, so the panel needs at least rows * columns children. Inactive tiles yield no slot. An
    /// active tile becomes a slot whose content comes from its mySkin value. Every active
    /// last-column slot also receives a generator.
    /// </summary>
    public void AddFromUserLevelGrid(int rows = 5, int columns = 5)
    {
        childIndex = 0;
        List<SlotSettings> slots = new List<SlotSettings>();
        List<LevelParameter> parameters;
        LevelParameter inputParameterData;

        List<SlotContent> content = new List<SlotContent>();
        SlotContent gridSlotContent;

        // Counts down as last-column generators take an ingredient condition, so only the first
        // treasureFrequncy of them in row order carry one. Example: a frequency of 2 with every
        // last-column tile active puts the condition on rows 0 and 1, and rows 2 onward get an
        // empty parameter list.
        int treasCountToRender = UserLevelEditor.Instance.treasureFrequncy;
        bool generatorSpawned = false;

        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                childIndex++;
                // childIndex was incremented first, so the child read is i * columns + j; with 5
                // columns, tile (1, 2) is child 7.
                UserGridTile userGridTile = UserLevelEditor.Instance.parentPanel.transform.GetChild(childIndex-1).GetComponent<UserGridTile>();
                if (userGridTile.slotActive)
                {
                    SlotSettings childSetting = new SlotSettings(i, j);
                    content = new List<SlotContent>();
                    // Skins 3 and 4 both produce a SimpleChip chip; a skin outside 0 to 5 adds no
                    // base content, leaving a slot that holds at most a generator.
                    if (userGridTile.mySkin == 5)
                    {
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Modifier);
                        content.Add(gridSlotContent);
                    }
                    else if(userGridTile.mySkin == 4)
                    {
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Chip);
                        content.Add(gridSlotContent);
                    }
                    else if (userGridTile.mySkin == 3)   // normalChips
                    {
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Chip);
                        content.Add(gridSlotContent);
                    }
                    else if (userGridTile.mySkin == 2)
                    {
                        // The color parameter is added with no value set.
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Chip);
                        List<LevelParameter> colorParameter = new List<LevelParameter>();
                        LevelParameter colorParameterData = new LevelParameter("color");
                        colorParameter.Add(colorParameterData);
                        gridSlotContent.parameters = colorParameter;
                        content.Add(gridSlotContent);
                    }
                    else if (userGridTile.mySkin == 1)
                    {
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Block);
                        content.Add(gridSlotContent);

                        parameters = new List<LevelParameter>();
                        inputParameterData = new LevelParameter("layer");
                        inputParameterData.Float = 1f;
                        parameters.Add(inputParameterData);
                        gridSlotContent.parameters = parameters;
                    }
                    else if (userGridTile.mySkin == 0)   // glass
                    {
                        gridSlotContent = new SlotContent(panelNames[userGridTile.mySkin], SlotContent.Type.Modifier);
                        content.Add(gridSlotContent);

                        parameters = new List<LevelParameter>();
                        inputParameterData = new LevelParameter("layer");
                        inputParameterData.Float = 1f;
                        parameters.Add(inputParameterData);
                        gridSlotContent.parameters = parameters;
                    }

                    if (j == columns - 1)   // last column in grid
                    {
                        SlotContent refiller = new SlotContent("Generator", SlotContent.Type.Modifier);
                        content.Add(refiller);

                        parameters = new List<LevelParameter>();

                        // The ingredient condition is added only for treasure targets while the
                        // countdown is above zero; otherwise the generator keeps an empty
                        // parameter list.
                        if (UserLevelEditor.Instance.targetType == TargetType.treasureTarget && treasCountToRender > 0)
                        {
                            inputParameterData = new LevelParameter("condition_Ingredient");
                            inputParameterData.Float = 1f;
                            treasCountToRender--;
                            inputParameterData.Coordinate = new int2(0, -1);
                            parameters.Add(inputParameterData);
                        }

                        refiller.parameters = parameters;
                        generatorSpawned = true;
                    }

                    childSetting.content = content;
                    slots.Add(childSetting);
                }
                else
                {
                    // Happens at most once per row, at the first inactive cell that follows an
                    // active one in the same row. content still refers to the list of that slot,
                    // so the generator is added to it.
                    if (!generatorSpawned && slots.Count > 0 && slots[slots.Count - 1].position.x == i)
                    {
                        SlotContent refiller = new SlotContent("Generator", SlotContent.Type.Modifier);
                        content.Add(refiller);

                        parameters = new List<LevelParameter>();
                        inputParameterData = new LevelParameter("condition_Ingredient");
                        inputParameterData.Coordinate = new int2(0, -1);

                        parameters.Add(inputParameterData);
                        refiller.parameters = parameters;
                        generatorSpawned = true;
                    }
                }
            }

            // Reset per row so each row can place its own generator at a gap.
            generatorSpawned = false;
        }

        // fieldSize keeps the full grid size even when inactive tiles left positions without a
        // slot.
        userLvlDesign.fieldSize = new int2(rows, columns);
        userLvlDesign.slots = slots;
    }
}
