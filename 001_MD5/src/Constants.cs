/*
 * Holds the game's fixed tuning data in one static class: prices keyed by trade type, level
 * thresholds for attributes and menu items, coin and experience rewards, per-object repair,
 * consume and attribute effects, store product ids, service keys and layout numbers. Most tables
 * are dictionaries filled by collection initializers when the class is first touched, so a
 * duplicate key in any of them throws during type initialization and leaves every member of
 * Constants unusable. The tables point at each other: MenuItemConfig entries carry a PawTradeType
 * whose price sits in PawTradeItems. Device and AttributeTypeToText are the only members that
 * keep state, one in PlayerPrefs and one in a static field.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Keep the constants to the Game.
/// </summary>
public static class Constants {
	/// <summary>
	/// Gets the URL 'Google Play' of the Application.
	/// </summary>
	/// <value>The URL 'Google Play' of the Application.</value>
	public static string Url {
		get {
			return "http://bit.ly/petplayground-googleplay";		
		}
	}
	
	/// <summary>
	/// Indicates if the 'Debug Methods' should be call.
	/// </summary>
	public const bool IsDebug = false;
	
	/// <summary>
	/// Indicates if when buying Pets/Coins it won't wait for 'OnTransactionComplete'.
	/// </summary>
	public const bool InstantPurchases = false;
	
	/// <summary>
	/// Indicates the product type that is currently running.
	/// </summary>
	public const ProductType Product = ProductType.GooglePlayFreemium;

	/***********************************************************/
	/***********************************************************/
	/***********************************************************/

	/// <summary>
	/// Gets the name of the virtual item.
	/// </summary>
	/// <value>The name of the virtual item.</value>
	public static string VirtualItemId( ItemType itemType ) {
		// Builds the id from the enum member's name, so a member named X gives "item.X"; renaming
		// an ItemType member changes the id it maps to, and any id already stored under the old
		// name no longer matches.
		return "item."+itemType.ToString();
	}
	
	/// <summary>
	/// Gets the ChartBoost's App ID.
	/// </summary>
	/// <value>ChartBoost's App ID.</value>
	public static string ChartBoostAppID {
		get {
			return "YOUR_CHARTBOOST_APP_ID";
		}
	}

	/// <summary>
	/// Gets the ChartBoost's App Signature.
	/// </summary>
	/// <value>ChartBoost's App Signature.</value>
	public static string ChartBoostAppSignature {
		get {
			return "YOUR_CHARTBOOST_APP_SIGNATURE";
		}
	}
	
	/// <summary>
	/// Gets the Tapjoy's App ID.
	/// </summary>
	/// <value>Tapjoy's App ID.</value>
	public static string TapjoyAppID {
		get {
			return "YOUR_TAPJOY_APP_ID";
		}
	}

	/// <summary>
	/// Gets the Tapjoy's App Secret.
	/// </summary>
	/// <value>Tapjoy's App Secret.</value>
	public static string TapjoyAppSecret {
		get {
			return "YOUR_TAPJOY_APP_SECRET";
		}
	}
	
	public static readonly string DisplayName = "Pet Playground";
	
	public static readonly string ImageUrl = "http://www.studio.example/images/icon_petplayground.png";
	
	/// <summary>
	/// The server host is const while its neighbours are static readonly, so its text is copied
	/// into the calling code at compile time rather than read from this class at runtime.
	/// </summary>
	public const string QuaraLorServerHost = "http://www.studio.example";

	public static readonly string FacebookAppId = "YOUR_FACEBOOK_APP_ID";
	
	public static readonly string TwitterConsumerKey = "YOUR_TWITTER_CONSUMER_KEY";
	
	public static readonly string TwitterConsumerSecret = "YOUR_TWITTER_CONSUMER_SECRET";
	
	public static readonly string TwitterURL = "https://twitter.com/example_studio";
	
	public static readonly string FacebookURL = "https://www.facebook.com/ExampleStudio";

	/// <summary>
	/// The coin reward for CleanPee in RewardCoin.
	/// </summary>
	public const int SuggestedCoinsValue = 10;
	
	public const int ShareCodePrize = 500;

	public const int FollowPrize = 500;

	public const int LikePrize = 250;
	
	public const int MessageSentPrize = 250;
	
	public const float TimeToStart =  5f;
	
	/// <summary>
	/// Returns a per-install id: the first read finds nothing stored, creates a new GUID, writes it
	/// under the DeviceId key and saves, so later reads and later launches get the same id back. An
	/// empty stored string counts as missing, so clearing the key makes the next read issue a fresh
	/// id.
	/// </summary>
	public static string Device {
		get {
			string id = PlayerPrefs.GetString( PlayerPrefsKeys.DeviceId.ToString() , string.Empty );
			if( id == string.Empty ) {
				id = Guid.NewGuid().ToString();
				PlayerPrefs.SetString( PlayerPrefsKeys.DeviceId.ToString() , id );
				// Saving right away keeps the id even if the app ends before PlayerPrefs would
				// otherwise be written to disk.
				PlayerPrefs.Save();
			}			
			return id;
		}
	}
	
	public const int MaxGrowLevel = 40;
	
	/// <summary>
	/// Every unlock level in MenuItemConfig stays below this cap; the highest is 30, for the
	/// hydrant.
	/// </summary>
	public const int MaxPetLevel = 99;
	
	public const float MusicVolume = 0.6f;
	
	public static bool CanShowAds {
		get {
			return true;
		}
	}
	
	/// <summary>
	/// Five amounts, the same count as the IAP_CoinsPackage_0 to IAP_CoinsPackage_4 product ids.
	/// Only the array reference is readonly, so its elements can still be overwritten at runtime.
	/// </summary>
	public static readonly int[] QtyCoinsPackage = new int[] { 1000, 4000, 7000, 15000, 50000 };
	
	/// <summary>
	/// The price triples with each index step from 7 at index 2 and is capped at 999: index 2 gives
	/// 7, 3 gives 21, 6 gives 567, and 7 would give 1701, so it returns 999. Below 2 the power is
	/// fractional and Convert.ToInt32 rounds to the nearest integer, so index 1 gives 2 and index 0
	/// gives 1. A negative index is priced the same as its absolute value.
	/// </summary>
	public static int PriceToRemove( int index ) {
		index = Mathf.Abs( index );
		// The conversion runs before the cap, so the float must fit an int: an index of 20 or more
		// in magnitude makes 7 times 3 to the 18th exceed the int range, and Convert.ToInt32
		// throws OverflowException instead of returning 999.
		return Mathf.Min( 999 , Convert.ToInt32( 7 * Mathf.Pow( 3, index-2 ) ) );
	}
	
	public const int FreePets = 1;
	
	public static readonly string AndroidPublickKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	public static readonly string AnalyticsTrackingCode = "YOUR_ANALYTICS_TRACKING_CODE";

	/***********************************************************/
	/***********************************************************/
	/***********************************************************/

#region Clound
	public const float _cloudSpeed = 10f;
#endregion

#region PawSpa
	/// <summary>
	/// Maps each trade to its item. The key is repeated as the first constructor argument, and the
	/// two must match for a lookup to return the item it names. The number is the price.
	/// MenuItemConfig reaches these entries through its PawTradeType, so ConstructDuck, for example,
	/// resolves to BuyDuck at 2600.
	/// </summary>
	public static readonly IDictionary<PawTradeType, PawTradeItem> PawTradeItems = new Dictionary<PawTradeType, PawTradeItem>() {
		{ PawTradeType.GiveSoap              			, new PawTradeItem( PawTradeType.GiveSoap              		    , 250   )  },
		{ PawTradeType.GiveShampoo           			, new PawTradeItem( PawTradeType.GiveShampoo           		    , 700   )  },
		{ PawTradeType.GiveShampooPro        			, new PawTradeItem( PawTradeType.GiveShampooPro        		    , 1500  )  },
		{ PawTradeType.GiveVitamin           			, new PawTradeItem( PawTradeType.GiveVitamin           		    , 750   )  },
		{ PawTradeType.GivePill              			, new PawTradeItem( PawTradeType.GivePill              		    , 1200  )  },
		{ PawTradeType.GiveAntibiotic        			, new PawTradeItem( PawTradeType.GiveAntibiotic        		    , 2000  )  },
		{ PawTradeType.GiveSnack            			, new PawTradeItem( PawTradeType.GiveSnack            		    , 60    )  },
		{ PawTradeType.BuyBear               			, new PawTradeItem( PawTradeType.BuyBear               		    , 320   )  },
		{ PawTradeType.BuyBall               			, new PawTradeItem( PawTradeType.BuyBall               		    , 450   )  },
		{ PawTradeType.BuyDuck               			, new PawTradeItem( PawTradeType.BuyDuck               		    , 2600  )  },
		{ PawTradeType.BuyFrog               			, new PawTradeItem( PawTradeType.BuyFrog               		    , 4320  )  },
		{ PawTradeType.BuyHedgehog           			, new PawTradeItem( PawTradeType.BuyHedgehog              		, 6200  )  },
		{ PawTradeType.BuyBedBasic           			, new PawTradeItem( PawTradeType.BuyBedBasic              		, 225   )  },
		{ PawTradeType.BuyBedChic            			, new PawTradeItem( PawTradeType.BuyBedChic              		, 4000  )  },
		{ PawTradeType.BuyFoodBowlBasic      			, new PawTradeItem( PawTradeType.BuyFoodBowlBasic      		    , 100   )  },
		{ PawTradeType.BuyFoodBowlMetallic   			, new PawTradeItem( PawTradeType.BuyFoodBowlMetallic   		    , 2500  )  },
		{ PawTradeType.BuyFoodBowlAuto       			, new PawTradeItem( PawTradeType.BuyFoodBowlAuto       		    , 7000  )  },
		{ PawTradeType.BuyWaterBowlBasic     			, new PawTradeItem( PawTradeType.BuyWaterBowlBasic     		    , 80    )  },
		{ PawTradeType.BuyWaterBowlMetallic  			, new PawTradeItem( PawTradeType.BuyWaterBowlMetallic  		    , 1400  )  },
		{ PawTradeType.BuyWaterBowlAuto      			, new PawTradeItem( PawTradeType.BuyWaterBowlAuto      		    , 5000  )  },
		{ PawTradeType.BuyRock0                			, new PawTradeItem( PawTradeType.BuyRock0              		    , 40    )  },
		{ PawTradeType.BuyRock1                			, new PawTradeItem( PawTradeType.BuyRock1              		    , 45    )  },
		{ PawTradeType.BuyGrass0               			, new PawTradeItem( PawTradeType.BuyGrass0             		    , 50    )  },
		{ PawTradeType.BuyGrass1               			, new PawTradeItem( PawTradeType.BuyGrass1             		    , 55    )  },
		{ PawTradeType.BuyGrass2               			, new PawTradeItem( PawTradeType.BuyGrass2             		    , 60    )  },
		{ PawTradeType.BuyGrass3               			, new PawTradeItem( PawTradeType.BuyGrass3             		    , 70    )  },
		{ PawTradeType.BuyTree0                			, new PawTradeItem( PawTradeType.BuyTree0              		    , 60    )  },
		{ PawTradeType.BuyTree1                			, new PawTradeItem( PawTradeType.BuyTree1              		    , 70    )  },
		{ PawTradeType.BuyTree2                			, new PawTradeItem( PawTradeType.BuyTree2              		    , 80    )  },
		{ PawTradeType.BuyHydrant            			, new PawTradeItem( PawTradeType.BuyHydrant              		, 9000  )  },
		{ PawTradeType.BuyBone               			, new PawTradeItem( PawTradeType.BuyBone              			, 5400  )  }	
	};
#endregion 
	
#region Attributes
	
	/// <summary>
	/// Lowest level at which each attribute applies, rising from 1 for the four basic needs to 12
	/// for Poo, with Pee at 10 between Health at 8 and Poo at 12.
	/// </summary>
	public static readonly IDictionary<AttributeType,int> AttributeRequiredLevel = new Dictionary<AttributeType,int>() {
		{ AttributeType.Happiness		, 1  },
		{ AttributeType.VitalForce      , 1  },
		{ AttributeType.Hunger     		, 1  },
		{ AttributeType.Thirst     		, 1  },
		{ AttributeType.Sleepiness 		, 2  },
		{ AttributeType.Fun        		, 3  },
		{ AttributeType.Cleaning   		, 4  },
		{ AttributeType.Obedience  		, 6  },
		{ AttributeType.Health     		, 8  },
		{ AttributeType.Pee        		, 10 },
		{ AttributeType.Poo        		, 12 }
	};
	
#region AttributeTypeToText	
	/// <summary>
	/// Cache behind AttributeTypeToText; it stays null until the first read.
	/// </summary>
	private static IDictionary<AttributeType, string> _attributeTypeToText;
	
	/// <summary>
	/// Gets the attribute type to text collection.
	/// </summary>
	/// <value>The collection.</value>
	public static IDictionary<AttributeType, string> AttributeTypeToText {
		// Built on the first read and reused after that, so the texts are whatever Strings.Get
		// returned at that moment, and later changes to the strings are not picked up. Ten
		// attributes are mapped; Happiness, present in AttributeRequiredLevel, has no entry, so
		// indexing it throws KeyNotFoundException.
		get {
			if(_attributeTypeToText == null) {
				_attributeTypeToText = new Dictionary<AttributeType, string>() {
					{ AttributeType.VitalForce  , Strings.Get(StringsKeys.Attribute_VitalForce	)  },
					{ AttributeType.Hunger      , Strings.Get(StringsKeys.Attribute_Hunger	    )  },
					{ AttributeType.Thirst      , Strings.Get(StringsKeys.Attribute_Thirst		)  },
					{ AttributeType.Cleaning    , Strings.Get(StringsKeys.Attribute_Cleaning	)  },
					{ AttributeType.Fun         , Strings.Get(StringsKeys.Attribute_Fun		)  },
					{ AttributeType.Obedience   , Strings.Get(StringsKeys.Attribute_Obedience	)  },
					{ AttributeType.Health      , Strings.Get(StringsKeys.Attribute_Health		)  },
					{ AttributeType.Sleepiness  , Strings.Get(StringsKeys.Attribute_Sleepiness	)  },
					{ AttributeType.Pee         , Strings.Get(StringsKeys.Attribute_Pee		)  },
					{ AttributeType.Poo         , Strings.Get(StringsKeys.Attribute_Poo		)  }
				};		
			}	
			return _attributeTypeToText;
		}		
	}
#endregion
	
#endregion
	
#region MenuItemConfig	
	/// <summary>
	/// Unlock rule for each menu item. Every entry uses the MaxPetLevel type with the number as its
	/// unlock level, and the optional PawTradeType ties the item to its price in PawTradeItems.
	/// Entries without one, namely the training tricks other than the snack and the four edit
	/// tools, have no price link. Levels are not unique, so several items open together, for
	/// example Grass2 and Tree1 at 21.
	/// </summary>
	public static readonly IDictionary<MenuItemType, MenuItemConfig> MenuItemConfig = new Dictionary<MenuItemType, MenuItemConfig>() {
		{ MenuItemType.GiftSoap                     ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 4   , PawTradeType.GiveSoap                         )   },
		{ MenuItemType.GiftShampoo                  ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 13  , PawTradeType.GiveShampoo                      )   },
		{ MenuItemType.GiftShampooPro               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 24  , PawTradeType.GiveShampooPro                   )   },		
		{ MenuItemType.GiftVitamin                  ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 8   , PawTradeType.GiveVitamin                      )   },
		{ MenuItemType.GiftPill                     ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 16  , PawTradeType.GivePill                         )   },
		{ MenuItemType.GiftAntibiotic               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 25  , PawTradeType.GiveAntibiotic                   )   },		
		{ MenuItemType.TrainingSnack                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 0   , PawTradeType.GiveSnack                        )   },
		{ MenuItemType.TrainingScold                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 0                                                   )   },
		{ MenuItemType.TrainingSit                  ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 6                                                   )   },
		{ MenuItemType.TrainingLayDown              ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 14                                                  )   },
		{ MenuItemType.TrainingPlayDead             ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 20                                                  )   },		
		{ MenuItemType.TrainingGiveFive             ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 26                                                  )   },
		{ MenuItemType.ConstructBear                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 3   , PawTradeType.BuyBear                          )   },
		{ MenuItemType.ConstructBall                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 5   , PawTradeType.BuyBall                          )   },
		{ MenuItemType.ConstructDuck                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 18  , PawTradeType.BuyDuck                          )   },
		{ MenuItemType.ConstructFrog                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 23  , PawTradeType.BuyFrog                          )   },
		{ MenuItemType.ConstructHedgehog            ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 28  , PawTradeType.BuyHedgehog                      )   },		
		{ MenuItemType.ConstructBedBasic            ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 2   , PawTradeType.BuyBedBasic                      )   },
		{ MenuItemType.ConstructBedChic             ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 22  , PawTradeType.BuyBedChic                       )   },
		{ MenuItemType.ConstructFoodBowlBasic       ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1   , PawTradeType.BuyFoodBowlBasic                 )   },
		{ MenuItemType.ConstructFoodBowlMetallic    ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 15  , PawTradeType.BuyFoodBowlMetallic              )   },
		{ MenuItemType.ConstructFoodBowlAuto        ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 27  , PawTradeType.BuyFoodBowlAuto                  )   },
		{ MenuItemType.ConstructBone         	    ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 17  , PawTradeType.BuyBone                          )   },
		{ MenuItemType.ConstructWaterBowlBasic      ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1   , PawTradeType.BuyWaterBowlBasic                )   },
		{ MenuItemType.ConstructWaterBowlMetallic   ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 19  , PawTradeType.BuyWaterBowlMetallic             )   },
		{ MenuItemType.ConstructWaterBowlAuto       ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 29  , PawTradeType.BuyWaterBowlAuto                 )   },		
		{ MenuItemType.ConstructRock0               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 7   , PawTradeType.BuyRock0                         )   },
		{ MenuItemType.ConstructRock1               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 11  , PawTradeType.BuyRock1                         )   },
		{ MenuItemType.ConstructGrass0              ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 10  , PawTradeType.BuyGrass0                        )   },
		{ MenuItemType.ConstructGrass1              ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 12  , PawTradeType.BuyGrass1                        )   },
		{ MenuItemType.ConstructGrass2              ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 21  , PawTradeType.BuyGrass2                        )   },
		{ MenuItemType.ConstructGrass3              ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 25  , PawTradeType.BuyGrass3                        )   },		
		{ MenuItemType.ConstructTree0               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 9   , PawTradeType.BuyTree0                         )   },
		{ MenuItemType.ConstructTree1               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 21  , PawTradeType.BuyTree1                         )   },
		{ MenuItemType.ConstructTree2               ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 23  , PawTradeType.BuyTree2                         )   },
		{ MenuItemType.ConstructHydrant             ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 30  , PawTradeType.BuyHydrant                       )   },
		{ MenuItemType.EditMove		                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1                                                   )   },
		{ MenuItemType.EditDelete	                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1                                                   )   },
		{ MenuItemType.EditFill		                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1                                                   )   },
		{ MenuItemType.EditRepair	                ,   new MenuItemConfig( MenuItemValueToUnlockType.MaxPetLevel , 1                                                   )   }
	};
#endregion 	

#region RewardCoin
	
	/// <summary>
	/// Coins granted per chore; CleanPee takes SuggestedCoinsValue, currently 10. Fill rewards rise
	/// with bowl tier, from basic to metallic to auto: food gives 60, 80, 90 and water gives 75,
	/// 90, 100. Repair rewards rise with the item's price within the toys, from Bear at 60 to
	/// Hedgehog at 200, and within the beds, from 100 to 300.
	/// </summary>
	public static readonly IDictionary<RewardCoinType,int> RewardCoin = new Dictionary<RewardCoinType,int>() {
		{ RewardCoinType.CleanPee            ,   SuggestedCoinsValue     },
		{ RewardCoinType.CleanPoo            ,   50    },
		{ RewardCoinType.FillFoodBasic       ,   60    },
		{ RewardCoinType.FillFoodMetallic    ,   80    },
		{ RewardCoinType.FillFoodAuto        ,   90    },
		{ RewardCoinType.FillWaterBasic      ,   75    },
		{ RewardCoinType.FillWaterMetallic   ,   90    },
		{ RewardCoinType.FillWaterAuto       ,   100   },
		{ RewardCoinType.RepairBedBasic      ,   100   },
		{ RewardCoinType.RepairBedChic       ,   300   },
		{ RewardCoinType.RepairBear          ,   60    },
		{ RewardCoinType.RepairBall          ,   80    },
		{ RewardCoinType.RepairDuck          ,   110   },
		{ RewardCoinType.RepairFrog          ,   150   },
		{ RewardCoinType.RepairHedgehog      ,   200   }
	};
#endregion 	

#region EOConfig	
	
	/// <summary>
	/// Behaviour per placed object: RepairSpeed, ConsumeSpeed and a signed amount per attribute in
	/// UseAttributeChanges. Within each family the better tier has a lower RepairSpeed, a lower
	/// ConsumeSpeed and larger changes; food bowls go 5, 4 and 2.8 with Hunger 0.03, 0.06 and 0.09.
	/// The attributes touched match ActionTypeToAttributeType: food and Bone use Hunger, water uses
	/// Thirst, toys use Fun and beds use Sleepiness. Bone sets no RepairSpeed and so keeps
	/// EOConfig's default. PassAttributeChanges is an empty array everywhere, so loops over it do
	/// nothing rather than meeting null.
	/// </summary>
	public static readonly IDictionary<ConfigType,EOConfig> EOConfig = new Dictionary<ConfigType,EOConfig>() {		
		{ConfigType.FoodBowl_Basic,
			new EOConfig( ConfigType.FoodBowl_Basic ) {
				RepairSpeed      	= 100f,
				ConsumeSpeed      	= 5f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Hunger, 0.03f ),
					new AttributeChange( AttributeType.Poo, -0.005f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.FoodBowl_Metallic,
			new EOConfig( ConfigType.FoodBowl_Metallic ) {
			    RepairSpeed      	= 75f,
				ConsumeSpeed      	= 4f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Hunger, 0.06f ),				
					new AttributeChange( AttributeType.Poo, -0.006f )				
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.FoodBowl_Auto,
			new EOConfig( ConfigType.FoodBowl_Auto ) {
			    RepairSpeed      	= 50f,
				ConsumeSpeed      	= 2.8f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Hunger, 0.09f ),
					new AttributeChange( AttributeType.Poo, -0.008f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Bone,
			new EOConfig( ConfigType.Bone ) {			    
				ConsumeSpeed      	= 5f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Hunger, 0.1f ),
					new AttributeChange( AttributeType.VitalForce, 0.02f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.WaterBowl_Basic,
			new EOConfig( ConfigType.WaterBowl_Basic ) {
			   	RepairSpeed      	= 125f,
				ConsumeSpeed      	= 6f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Thirst, 0.1f ),
					new AttributeChange( AttributeType.Pee, -0.05f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.WaterBowl_Metallic,
			new EOConfig( ConfigType.WaterBowl_Metallic ) {
			    RepairSpeed      	= 75f,
				ConsumeSpeed      	= 4.8f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Thirst, 0.12f ),
					new AttributeChange( AttributeType.Pee, -0.06f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.WaterBowl_Auto,
			new EOConfig( ConfigType.WaterBowl_Auto ) {
			    RepairSpeed      	= 50f,
				ConsumeSpeed      	= 3.8f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Thirst, 0.15f ),
					new AttributeChange( AttributeType.Pee, -0.07f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Bed_Basic,
			new EOConfig( ConfigType.Bed_Basic ) {
			    RepairSpeed      	= 50f,
				ConsumeSpeed      	= 3f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Sleepiness, 0.03f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Bed_Chic,
			new EOConfig( ConfigType.Bed_Chic ) {
			    RepairSpeed      	= 25f,
				ConsumeSpeed      	= 1f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Sleepiness, 0.07f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Bear,
			new EOConfig( ConfigType.Bear ) {
			    RepairSpeed      	= 45f,
				ConsumeSpeed      	= 4f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Fun, 0.02f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Ball,
			new EOConfig( ConfigType.Ball ) {
			    RepairSpeed      	= 40f,
				ConsumeSpeed      	= 3f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Fun, 0.03f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Duck,
			new EOConfig( ConfigType.Duck ) {
			    RepairSpeed      	= 35f,
				ConsumeSpeed      	= 2f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Fun, 0.04f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Frog,
			new EOConfig( ConfigType.Frog ) {
			    RepairSpeed      	= 30f,
				ConsumeSpeed      	= 1f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Fun, 0.05f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		},
		{ConfigType.Hedgehog,
			new EOConfig( ConfigType.Hedgehog ) {
			    RepairSpeed      	= 25f,
				ConsumeSpeed      	= .5f,
				UseAttributeChanges = new AttributeChange[] {
					new AttributeChange( AttributeType.Fun, 0.06f )
				},
				PassAttributeChanges = new AttributeChange[] {}					
			}			
		}
	};
#endregion 

#region RewardXPType

	/// <summary>
	/// Experience per action. Trick rewards climb from 7 for Sit to 33 for GiveFive, with 35 for
	/// CorrectActionMax. Eating, playing, sleeping and drinking rewards rise with the tier of the
	/// object used, in step with the EOConfig tiers; for example, food bowls give 1, 3 and 5.
	/// </summary>
	public static readonly IDictionary<RewardXPType,int> RewardXp = new Dictionary<RewardXPType,int>() {
		{ RewardXPType.CorrectSit            ,   7     },
		{ RewardXPType.CorrectLayDown        ,   13    },
		{ RewardXPType.CorrectPlayDead       ,   20    },
		{ RewardXPType.CorrectGiveFive       ,   33    },
		{ RewardXPType.CorrectActionMax      ,   35    },
		{ RewardXPType.EatFoodBasic          ,   1     },
		{ RewardXPType.EatFoodMetallic       ,   3     },
		{ RewardXPType.EatFoodAuto           ,   5     },
		{ RewardXPType.PlayBear              ,   1     },
		{ RewardXPType.PlayBall              ,   2     },
		{ RewardXPType.PlayDuck              ,   3     },
		{ RewardXPType.PlayFrog              ,   5     },
		{ RewardXPType.PlayHedgehog          ,   7     },
		{ RewardXPType.SleepBedBasic         ,   3     },
		{ RewardXPType.SleepBedChic          ,   13    },
		{ RewardXPType.UseVitamin            ,   21    },
		{ RewardXPType.UsePill               ,   34    },
		{ RewardXPType.UseAntibiotic         ,   55    },
		{ RewardXPType.UseSoap               ,   5     },
		{ RewardXPType.UseShampoo            ,   8     },
		{ RewardXPType.UseShampooPro         ,   13    },
		{ RewardXPType.WaterBasic            ,   1     },
		{ RewardXPType.WaterMetallic         ,   3     },
		{ RewardXPType.WaterAuto             ,   5     },
		{ RewardXPType.EatBone               ,   50    }
	};
#endregion

#region AdMob
	public const string AdMobAndroidPublisherId = "YOUR_ADMOB_ANDROID_PUBLISHER_ID";	
	
	public const string AdMobiPhonePublisherId = "YOUR_ADMOB_IPHONE_AD_UNIT_ID";

	public const string AdMobiPadPublisherId = "YOUR_ADMOB_IPAD_AD_UNIT_ID";
	
	public const string AdMobAndroidInterstitialUnitId = "YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID";
	
	public const string AdMobIOSInterstitialUnitId = "YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID";
#endregion 
	
#region IAP
	/// <summary>
	/// Store product ids: four pets, five coin packages and one elixir. The coin package ids are
	/// numbered 0 to 4, as are the five amounts in QtyCoinsPackage. Being const, each id is copied
	/// into the code that uses it at compile time.
	/// </summary>
	public const string IAP_Pug = "com.quaralorstudios.petplayground.pug";	
	public const string IAP_Fox = "com.quaralorstudios.petplayground.fox";	
	public const string IAP_Poodle = "com.quaralorstudios.petplayground.poodle";	
	public const string IAP_York = "com.quaralorstudios.petplayground.york";	
	
	public const string IAP_CoinsPackage_0 = "com.quaralorstudios.petplayground.coinspackage0";	
	public const string IAP_CoinsPackage_1 = "com.quaralorstudios.petplayground.coinspackage1";	
	public const string IAP_CoinsPackage_2 = "com.quaralorstudios.petplayground.coinspackage2";	
	public const string IAP_CoinsPackage_3 = "com.quaralorstudios.petplayground.coinspackage3";	
	public const string IAP_CoinsPackage_4 = "com.quaralorstudios.petplayground.coinspackage4";	
	
	public const string IAP_Elixir             = "com.quaralorstudios.petplayground.elixir";	
#endregion 
	
#region ActionTypeToAttributeType
	/// <summary>
	/// Links an action to the attribute it serves, and these four pairs line up with the attributes
	/// EOConfig changes for food bowls, water bowls, toys and beds. Any other action has no entry,
	/// so indexing one throws KeyNotFoundException.
	/// </summary>
	public static readonly IDictionary<ActionType, AttributeType> ActionTypeToAttributeType = new Dictionary<ActionType, AttributeType>() {	
		{ ActionType.Eat  ,  AttributeType.Hunger  },				
		{ ActionType.Drink,  AttributeType.Thirst  },				
		{ ActionType.Play ,  AttributeType.Fun     },					
		{ ActionType.Sleep,  AttributeType.Sleepiness }				
	};
#endregion 	
	
#region MainGame 	
	/// <summary>
	/// Grid layout: a column holds CellsInColumns cells, so ColumnHeight 200 equals 4 times
	/// CellHeight 50, and ColumnWidth equals CellWidth. Change these together to keep those
	/// relations.
	/// </summary>
	public const int CellsInColumns  = 4;
	public const float ColumnY		 = -125f;
	public const float ColumnHeight	 = 200f;	
	public const float ColumnWidth   = 100f;
	public const float CellWidth	 = 100f;
	public const float CellHeight	 = 50f;
	public const float BlinkPeriod   = 3f;
	public const float BlinkProbability = 0.14f;
	/// <summary>
	/// Vector3 is a struct, so every read hands out a copy, and a readonly struct field cannot have
	/// its components assigned, so callers cannot alter this point.
	/// </summary>
	public static readonly Vector3 OffScreen = new Vector3( 1000 , 1000 , 1000 );
#endregion 
}
