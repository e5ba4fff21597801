/*
 * Registers the mappings for pile pipes, order info and order details: each entity maps to its
 * output DTO, and each create or update DTO maps onto its entity. The input maps are validated
 * against the DTO's members only (MemberList.Source), so every DTO property must reach an entity
 * member, while entity members the DTO lacks may stay unmapped.
 */
using AutoMapper;
using Zalvotia.Ics.SolsaVo.Records;
using Zalvotia.Ics.SolsaVo.Records.Dtos;
using Volo.Abp.AutoMapper;

namespace Zalvotia.Ics.SolsaVo;

public class SolsaVoApplicationAutoMapperProfile : Profile
{
    public SolsaVoApplicationAutoMapperProfile()
    {
        CreateMap<DgzPilePipe, DgzPilePipeDto>();
        CreateMap<CreateDgzPilePipeDto, DgzPilePipe>(MemberList.Source);
        CreateMap<UpdateDgzPilePipeDto, DgzPilePipe>(MemberList.Source);
        CreateMap<DgzOrderInfo, DgzOrderInfoDto>();
        CreateMap<CreateDgzOrderInfoDto, DgzOrderInfo>(MemberList.Source);
        CreateMap<UpdateDgzOrderInfoDto, DgzOrderInfo>(MemberList.Source);
        CreateMap<DgzOrderDetail, DgzOrderDetailDto>();
        CreateMap<CreateDgzOrderDetailDto, DgzOrderDetail>(MemberList.Source);
        CreateMap<UpdateDgzOrderDetailDto, DgzOrderDetail>(MemberList.Source);
    }
}
