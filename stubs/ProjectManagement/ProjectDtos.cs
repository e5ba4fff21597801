// Stand-in for the DTOs of Zalvotia.Ics.ProjectManagement, a module of this product that cannot be had.
namespace Zalvotia.Ics.ProjectManagement.Projects.Dtos;

public class CreateUpdateProjectInfoDto
{
    public string Name { get; set; }

    public DateTime StartTime { get; set; }

    public string SysNo { get; set; }
}

public class CreateUnitProjectDto
{
    public Guid ProjectId { get; set; }

    public string Name { get; set; }

    public string SysNo { get; set; }
}

public class CreatePartProjectDto
{
    public Guid ProjectId { get; set; }

    public Guid UnitProjectId { get; set; }

    public string Name { get; set; }

    public string SysNo { get; set; }
}

public class ProjectInfoDto
{
    public Guid Id { get; set; }
}

public class UnitProjectDto
{
    public Guid Id { get; set; }

    public Guid ProjectId { get; set; }
}

public class PartProjectDto
{
    public Guid Id { get; set; }

    public Guid ProjectId { get; set; }

    public Guid UnitProjectId { get; set; }
}
