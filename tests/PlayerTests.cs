/*
 * Checks PlayerControl's ammo use and the hp-driven game over in the main level.
 */
using UnityEngine;
using Xunit;

// PlayerControl's rules as the game uses them; kills adding to the score are in MainLevelTests.
public class PlayerTests : Play {

	[Fact]
	public void AShotTakesOneAmmoUnlessAmmoIsUnlimited(){
		EnterMain();
		PlayerControl pc = Get<PlayerControl>("player");
		Run("tap Fire");
		Assert.Equal(99, pc.getAmmoCount());
		// Setting HasAmmo mid-game takes effect on the next shot without a reload, so ammo stays
		// 99.
		PlayerPrefs.SetString("HasAmmo", "TRUE");
		Run("tap Fire");
		Assert.Equal(99, pc.getAmmoCount());
	}

	[Fact]
	public void TheGameEndsOnceWhenHpRunsOut(){
		EnterMain();
		PlayerControl pc = Get<PlayerControl>("player");
		GameManager gm = Get<GameManager>("GameManager");
		// 99 hits leave the game running and the 100th ends it, freezing time. After the flag is
		// cleared, another hit does not end the game again.
		for(int i = 0; i < 99; i++){
			pc.playerHited();
		}
		Assert.False(gm.isGameOver);
		pc.playerHited();
		Assert.True(gm.isGameOver);
		Assert.Equal(0, Time.timeScale);
		gm.setIsGameOver(false);
		pc.playerHited();
		Assert.False(gm.isGameOver);
	}
}
