using SimpleJSON;

	/// <summary>
	/// Boss record. Several numeric values are held as strings, and difficulty runs from 0 to 2,
	/// with -1 when unknown.
	/// </summary>
	public class BossInfo
	{
		public string id;         //ID
		public string name;       //名称
		public string textureName;  //图标资源
		public int stars;         //星级
		public string life;       //血量数据
		public string foundByName;  //发现人名字
		public string level;        //怪物等级	
		
		public int difficulty;    // 0:简单; 1:普通; 2:困难 -1:未知
		public int totalHp;       // boss的总血量
		public int remainHp;      // boss的剩余血量
		public int gender;        // boss的性别

		public int remainChllgeTimes;  // 可挑战次数
		public int isShare;            // 是否被分享了
		public string status;         // 可以开始战斗，boss已经死亡了
		public int remainescapeseconds;       // boss离开的时间
		

		public BossInfo ()
		{

		}
	}
