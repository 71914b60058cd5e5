/// <summary>
/// 技能说明: a skill's name and help text.
/// </summary>
public class SkillInfo
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
}
