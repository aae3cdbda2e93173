/*
 * Checks the CSV table readers: a host session starts, then each reader's init fills its instance,
 * and the tests look up rows through the readers' lookup methods. The container reader reads
 * GunshipGameData.level during init, so its test sets the level before each init.
 */
using System.Collections.Generic;
using Host;
using Xunit;

// Each new reader parses its shipped table, and a lookup returns the row its caller expects.
public class ReadersTest
{
	// A new start: scene 0 makes the persistent readers, which parse once into their instance.
	static void init()
	{
		new HostSession();
		BossOfEnemyCvsReader.instance.init();
		TaskCvsReader.instance.init();
		AccomplishmentCvsReader.instance.init();
		OneItemCvsReader.instance.init();
		AI_StyleCvsReader.instance.init();
	}

	[Fact]
	public void EveryReachableLevelHasItsMissionRow()
	{
		init();
		List<TaskCvsReader.LevelTask> levels = TaskCvsReader.instance.levelList;
		// The loop covers levels 1 to 42, jumps from 42 to 101, and runs on to 124: 66 levels in
		// all.
		for (int level = 1; level <= 124; level = level == 42 ? 101 : level + 1)
		{
			TaskCvsReader.LevelTask row = levels.Find(l => l.levelIndex == level);
			Assert.NotNull(row);
			Assert.InRange(row.task.Count, 1, 3);
			// A mission has one to three tasks and exactly one award entry per task.
			Assert.Equal(row.task.Count, row.taskAward.Length);
		}
	}

	[Fact]
	public void EveryAchievementTypeHasItsStagesInOrder()
	{
		init();
		// There are fourteen achievement types; index i maps to enum value i + 1.
		for (int i = 0; i < 14; i++)
		{
			List<AccomplishmentCvsReader.Accplishment> stages = AccomplishmentCvsReader.instance.getAccomList(i);
			Assert.NotEmpty(stages);
			Assert.All(stages, s => Assert.Equal((AccomplishmentCvsReader.ACCPLISHMENT_TYPE)(i + 1), s.type));
			// Stage thresholds must rise strictly, so a duplicate or out-of-order row fails.
			for (int j = 1; j < stages.Count; j++)
				Assert.True(stages[j].typePara > stages[j - 1].typePara);
		}
	}

	[Fact]
	public void ItemsAreFoundByIdAndPiecesIndexTheirCounters()
	{
		init();
		Assert.Equal(OneItemCvsReader.ItemType.RESUME_HEALTH, OneItemCvsReader.instance.getItemProperty(4).myItemType);
		OneItemCvsReader.ItemProperty piece = OneItemCvsReader.instance.getItemProperty(12);
		Assert.Equal(OneItemCvsReader.ItemType.PIECE, piece.myItemType);
		// A piece's arrayIndex picks its counter slot; item 12 uses slot 7.
		Assert.Equal(7, piece.arrayIndex);
	}

	[Fact]
	public void UnitStylesIncludeTheBossesAndFallBackToTheFirstRow()
	{
		init();
		Assert.Equal("tank0", AI_StyleCvsReader.instance.getModelName("11"));
		AI_StyleCvsReader.TypeDetail boss = AI_StyleCvsReader.instance.getTypeDetail(2);
		Assert.True(boss.isBoss);
		// A boss style row takes its health from the boss table: style 2 matches
		// bossDetailList[1].
		Assert.Equal(BossOfEnemyCvsReader.instance.bossDetailList[1].health, boss.health);
		// An unknown id such as 999 returns the first row, whose index is 11.
		Assert.Equal(11, AI_StyleCvsReader.instance.getTypeDetail(999).index);
	}

	[Fact]
	public void PoolSizesAreTakenForTheCurrentLevel()
	{
		init();
		// init reads the current level, so the level is set before each call and init runs again
		// after each change.
		GunshipGameData.level = 101;
		AI_ContainerCreatorCvsReader.instance.init();
		Assert.Equal(1, AI_ContainerCreatorCvsReader.instance.AiCreateList.tankListCount[3]);
		GunshipGameData.level = 1;
		AI_ContainerCreatorCvsReader.instance.init();
		Assert.Equal(2, AI_ContainerCreatorCvsReader.instance.AiCreateList.tankListCount[0]);
	}
}
