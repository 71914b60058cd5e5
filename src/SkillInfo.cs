/// <summary>
/// 技能说明: a skill's name and help text, and its type (1: taken into the stage, on the skill buttons).
/// </summary>
public class SkillInfo
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int SkillType { get; set; }
}
