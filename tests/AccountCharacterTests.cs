using System;
using TorlaNex.MightAndMayhem.Client.Models;
using Xunit;

public class AccountCharacterTests : GameTest
{
	[Fact]
	public void PurchaseCharacter_SendsThePurchaseWithTheHeroId()
	{
		Assert.True(Account.PurchaseCharacter(3));

		var op = SentOne(GameClientOps.characterPurchase);
		Assert.Equal(GameOpPriorities.Medium, op.priority);
		Assert.Equal(3, Data<int>(op));
	}
}
